using UnityEngine;

public class CharNameTag_Depth : MonoBehaviour 
{
	Transform 	m_TR;
	UIPanel		m_Panel;

	
	void Awake () 
	{
		m_Panel = gameObject.GetComponent<UIPanel>();
		
		// Depth follows the parent's world z, so this object must always have a parent.
		m_TR = transform.parent;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Larger z gives lower depth, so nearer tags draw on top; z 1.25 becomes depth -125.
		// Truncation to int merges z values within 0.01.
		m_Panel.depth = -(int)(m_TR.position.z*100.0f);
	}
	
}
