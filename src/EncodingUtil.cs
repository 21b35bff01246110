/*
 * Returns a string equal to its input by encoding it to UTF-8, passing it through Base64 and back,
 * and decoding it again.
 */
using System;
using System.Text;
using UnityEngine;

public class EncodingUtil : MonoBehaviour {

	// 유니코드를 utf8 형식으로 변환 메소드
	public static string Unicode_to_utf8( string str)
	{
		byte[] bytes;
		string base64;
		string utf8;
		// Null input throws here. Lone surrogate characters come back replaced with U+FFFD, so the
		// output differs from the input only for malformed text.
		bytes = Encoding.UTF8.GetBytes(str);
		
		base64 = Convert.ToBase64String(bytes); 
		
		byte[] decode = Convert.FromBase64String(base64); 
		
		utf8 = Encoding.UTF8.GetString(decode); 
		
		
		return utf8;
	}
}
