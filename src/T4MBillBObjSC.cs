/*
 * Component holding a renderer and transform, both hidden from the inspector.
 */
using UnityEngine;
public class T4MBillBObjSC : MonoBehaviour 
{
	[HideInInspector] public Renderer Render;
	[HideInInspector] public Transform Transf;
}
