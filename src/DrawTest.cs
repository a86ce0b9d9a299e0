/*
 * After a one-second delay, this rebuilds the object's mesh as a fan. Vertex 0 sits at the local
 * origin and vertices 1 to 5 at the local positions of five cubes, and five triangles all share
 * vertex 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class DrawTest : MonoBehaviour {


	public Transform[] cubes;
	public List<Vector3> Pos;
	public List<int> nearPoint;
	Mesh mesh;
	// Use this for initialization
	void Start () {
		StartCoroutine ("draw");
	}

	IEnumerator draw(){

		yield return new WaitForSeconds(1f);

		mesh = GetComponent<MeshFilter>().mesh;

		Pos= new List<Vector3>();
		nearPoint= new List<int>();
		Pos.Add(new Vector3(0,0,0));
		Pos.Add(cubes[0].transform.localPosition);
		Pos.Add(cubes[1].transform.localPosition);
		Pos.Add(cubes[2].transform.localPosition);
		Pos.Add(cubes[3].transform.localPosition);
		Pos.Add(cubes[4].transform.localPosition);


		// Each group of three indices is one triangle, and the last group (0, 5, 1) closes the
		// ring back to the first cube.
		nearPoint.Add(0);
		nearPoint.Add(1);
		nearPoint.Add(2);

		nearPoint.Add(0);
		nearPoint.Add(2);
		nearPoint.Add(3);

		nearPoint.Add(0);
		nearPoint.Add(3);
		nearPoint.Add(4);

		nearPoint.Add(0);
		nearPoint.Add(4);
		nearPoint.Add(5);

		nearPoint.Add(0);
		nearPoint.Add(5);
		nearPoint.Add(1);
		mesh.Clear();
		
		// assign new vertices
		
		mesh.vertices = Pos.ToArray();
		mesh.triangles = nearPoint.ToArray();
		
		for (int i = 0; i < Pos.Count; i++) {
			Debug.Log(mesh.vertices[i]);
		}
		
		mesh.Optimize();
		mesh.RecalculateNormals();

		yield return null;
	}

}
