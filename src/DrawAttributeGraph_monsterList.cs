/*
 * Draws an animated five-point radar chart of a monster's elemental resistances into this object's
 * mesh. PrintAttributeGraph spreads the Positioner transforms evenly around a circle of radius
 * GraphMaxSize and then starts the draw coroutine. Each frame, that coroutine rebuilds a triangle
 * fan from the center to five points. Each point is scaled by its stat's share of the maximum and
 * by the elapsed time over DrawTime. AttributeGraphPrinted keeps the animation from restarting
 * until the component is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawAttributeGraph_monsterList : MonoBehaviour
{
	public Transform[] Positioner;
	public float GraphMaxSize;
	public float DrawTime;
	
	/// <summary>
	/// Set after the first animated frame and cleared in OnDisable, so further PrintAttributeGraph
	/// calls do nothing while the object stays enabled.
	/// </summary>
	bool AttributeGraphPrinted = false;
	
	private Mesh mesh;
	
	List<Vector3> vertexList = new List<Vector3>();
	List<int> neighborVertex = new List<int>();
	
	void Start() 
	{
		// Reading MeshFilter.mesh gives this filter its own mesh instance, so the per-frame
		// rebuilds do not change a shared mesh asset.
		mesh = this.gameObject.GetComponent<MeshFilter>().mesh;
	}
	
	void OnDisable()
	{
		AttributeGraphPrinted = false;
	}
	
	public void PrintAttributeGraph( MonsterDetailInformation data ) {
		if ( AttributeGraphPrinted ) {
			return;
		}
		for ( var i = 0; i < Positioner.Length; ++i ) {
			// The angle uses integer division, so five positioners sit 72 degrees apart. Each one
			// is reset to the center and then moved GraphMaxSize along its own rotated up axis.
			Positioner[i].transform.localEulerAngles = new Vector3( 0, 0, ( 360 / Positioner.Length ) * i );
			Positioner[i].transform.localPosition = new Vector3( 0, 0, 0 );
			Positioner[i].transform.Translate( new Vector3( 0, GraphMaxSize, 0 ) );
		}
		StartCoroutine( "draw", data );
	}
	
	IEnumerator draw( MonsterDetailInformation data ) 
	{
		float TempSecond = 0.0f;
		// With DrawTime at zero or below, the loop never runs, so no mesh is built and the printed
		// flag stays false.
		while ( TempSecond < DrawTime ) {
			vertexList.Clear();
			vertexList.Add( new Vector3( 0, 0, 0 ) );
			// Each point is its full-size position times value/max, capped at 1 once the value
			// reaches the max, times progress. Example: versusFire 30 of max 60, with half of
			// DrawTime gone, gives 0.5 × 0.5 = 0.25 of the full distance.
			if(data.versusFire < data.maxVsFire) vertexList.Add( Positioner[0].transform.localPosition * ( (float)data.versusFire / (float)data.maxVsFire ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[0].transform.localPosition * ( TempSecond / DrawTime ) );
			if(data.versusWater < data.maxVsWater) vertexList.Add( Positioner[1].transform.localPosition * ( (float)data.versusWater / (float)data.maxVsWater ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[1].transform.localPosition * ( TempSecond / DrawTime ) );
			if(data.versusWind < data.maxVsWind) vertexList.Add( Positioner[2].transform.localPosition * ( (float)data.versusWind / (float)data.maxVsWind ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[2].transform.localPosition * ( TempSecond / DrawTime ) );
			if(data.versusLight < data.maxVsLight) vertexList.Add( Positioner[3].transform.localPosition * ( (float)data.versusLight / (float)data.maxVsLight ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[3].transform.localPosition * ( TempSecond / DrawTime ) );
			if(data.versusDark < data.maxVsDark) vertexList.Add( Positioner[4].transform.localPosition * ( (float)data.versusDark / (float)data.maxVsDark ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[4].transform.localPosition * ( TempSecond / DrawTime ) );
			
			SetTrianglePoint( Positioner.Length );
			
			// Clearing first drops the old triangle indices before the new vertex array is
			// assigned.
			mesh.Clear();
			mesh.vertices = vertexList.ToArray();
			mesh.triangles = neighborVertex.ToArray();
			mesh.Optimize();
			mesh.RecalculateNormals();
	
			yield return null;
			TempSecond += Time.deltaTime;
			AttributeGraphPrinted = true;
		}
		yield return null;
	}
	
	/// <summary>
	/// Builds a fixed fan of five triangles, each joining center vertex 0 with two neighbouring
	/// outer vertices; the last one closes from vertex 5 back to 1. It assumes exactly six
	/// vertices.
	/// </summary>
	void SetTrianglePoint( int VertexPoint ) 
	{
		neighborVertex.Clear();
		neighborVertex.Add( 0 );	neighborVertex.Add( 1 );	neighborVertex.Add( 2 );
		neighborVertex.Add( 0 );	neighborVertex.Add( 2 );	neighborVertex.Add( 3 );
		neighborVertex.Add( 0 );	neighborVertex.Add( 3 );	neighborVertex.Add( 4 );
		neighborVertex.Add( 0 );	neighborVertex.Add( 4 );	neighborVertex.Add( 5 );
		neighborVertex.Add( 0 );	neighborVertex.Add( 5 );	neighborVertex.Add( 1 );
	}
}
