/*
 * Makes this camera draw every object with the shader found as "Transparent", since an empty tag
 * replaces all shaders.
 */
using UnityEngine;

public class ReplaceShader : MonoBehaviour 
{
	void Start () 
	{
		GetComponent<Camera>().SetReplacementShader(Shader.Find("Transparent"), string.Empty);
	}
	
	void Update ()
	{

	}
}
