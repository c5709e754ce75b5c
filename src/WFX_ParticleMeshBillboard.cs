/*
 * Keeps a mesh particle facing the camera. Each time the object is about to render, the original
 * vertices are rotated to the camera's orientation, then counter-rotated by the object's own
 * rotation.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour
{
	private Mesh mesh;
	private Vector3[] vertices;
	private Vector3[] rvertices; // rotated
	
	void Awake ()
	{
		// Instantiating the mesh gives this renderer its own copy, so editing its vertices leaves
		// the shared asset untouched.
		mesh = Instantiate(GetComponent<ParticleSystemRenderer>().mesh);
		GetComponent<ParticleSystemRenderer>().mesh = mesh;
		
		vertices = new Vector3[mesh.vertices.Length];
		for (int i = 0; i < vertices.Length; i++)
		{
			vertices[i] = mesh.vertices[i];
		}
		rvertices = new Vector3[vertices.Length];
	}
	
	private void OnWillRenderObject ()
	{
		if (mesh == null || Camera.current == null)
		{
			return;
		}
		
		Quaternion rot = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
		Quaternion invRot = Quaternion.Inverse(transform.rotation);
		
		for (int i = 0; i < rvertices.Length; i++)
		{
			rvertices[i] = rot * vertices[i];
			// Undoing the object's rotation means that when the transform is applied, the net
			// orientation matches the camera.
			rvertices[i] = invRot * rvertices[i];
		}
		
		mesh.vertices = rvertices;
	}
}
