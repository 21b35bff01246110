/*
 * Captures a transform's local position, rotation and scale, plus its parent's name, when
 * constructed, so that Init can later restore that pose.
 */
using UnityEngine;

public class NewBoneInfo 
{
    public NewBoneInfo (Transform obj)
    {
        transform = obj;
        // Requires obj to have a parent, since a root transform makes this line throw.
        parentName = obj.parent.name;
        position = obj.localPosition;
        rotation = obj.localRotation;
        scale = obj.localScale;
    }

	public Transform transform { get; set; }
	public string parentName { get; set; }
	public Vector3 position { get; set; }
	public Quaternion rotation { get; set; }
	public Vector3 scale { get; set; }

	public void Init()
	{
		transform.localPosition = position;
		transform.localRotation = rotation;
		transform.localScale = scale;
	}
	
	/// <summary>
	/// Restores position and rotation but leaves the current scale as it is.
	/// </summary>
	public void Init_NotScale()
	{
		transform.localPosition = position;
		transform.localRotation = rotation;
	}
}
