// Stand-in for the obfuscator's attribute: marks a type whose names the obfuscator keeps. Nothing obfuscates here.
namespace Beebyte.Obfuscator
{
    public class SkipRename : Attribute { }
}
