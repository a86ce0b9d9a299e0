/*
 * Draws an animated six-point radar chart of a monster's hp, attack, move speed, attack rate,
 * range and toughness into this object's mesh. PrintStatusGraph places the Positioner transforms
 * evenly around a circle at GraphMaxSize and then starts the draw coroutine. That coroutine
 * rebuilds a triangle fan every frame, growing each point toward its stat's share of the maximum
 * over DrawTime seconds. StatusGraphPrinted blocks a second animation until OnDisable clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawStatusGraph_monsterList : MonoBehaviour
{
	public Transform[] Positioner;
	public float GraphMaxSize;
	public float DrawTime;
	
	/// <summary>
	/// Becomes true after the first frame of drawing and resets when the component is disabled, so
	/// re-enabling the view allows a fresh animation.
	/// </summary>
	bool StatusGraphPrinted = false;
	
	private Mesh mesh;
	
	List<Vector3> vertexList = new List<Vector3>();
	List<int> neighborVertex = new List<int>();
	
	void Start() 
	{
		// Taking MeshFilter.mesh creates a per-filter mesh instance that the coroutine can
		// overwrite freely.
		mesh = this.gameObject.GetComponent<MeshFilter>().mesh;
	}
	
	void OnDisable()
	{
		StatusGraphPrinted = false;
	}
	
	public void PrintStatusGraph( MonsterDetailInformation data ) {
		if ( StatusGraphPrinted ) {
			return;
		}
		for ( var i = 0; i < Positioner.Length; ++i ) {
			// With six positioners the integer angle step is 60 degrees. Each positioner is
			// returned to the center and pushed GraphMaxSize along its own up axis, which fixes
			// the full-scale tip of that axis.
			Positioner[i].transform.localEulerAngles = new Vector3( 0, 0, ( 360 / Positioner.Length ) * i );
			Positioner[i].transform.localPosition = new Vector3( 0, 0, 0 );
			Positioner[i].transform.Translate( new Vector3( 0, GraphMaxSize, 0 ) );
		}
		StartCoroutine( "draw", data );
	}
	
	IEnumerator draw( MonsterDetailInformation data ) 
	{
		float TempSecond = 0.0f;
		while ( TempSecond < DrawTime ) {
			vertexList.Clear();
			vertexList.Add( new Vector3( 0, 0, 0 ) );
			// Each point is its tip position times value/max, capped at 1 once the value reaches
			// the max, times elapsed/DrawTime. Example: hp 500 of max 1000 at 80 percent of
			// DrawTime gives 0.5 × 0.8 = 0.4 of the tip distance.
			if (data.hp < data.maxHP) vertexList.Add( Positioner[0].transform.localPosition * ( (float)data.hp / (float)data.maxHP ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[0].transform.localPosition * ( TempSecond / DrawTime ) );
			if (data.attack < data.maxAttack) vertexList.Add( Positioner[1].transform.localPosition * ( (float)data.attack / (float)data.maxAttack ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[1].transform.localPosition * ( TempSecond / DrawTime ) );
			if (data.moveSpeed < data.maxMoveSpeed) vertexList.Add( Positioner[2].transform.localPosition * ( (float)data.moveSpeed / (float)data.maxMoveSpeed ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[2].transform.localPosition * ( TempSecond / DrawTime ) );
			if (data.attackRate < data.maxAttackRate) vertexList.Add( Positioner[3].transform.localPosition * ( (float)data.attackRate / (float)data.maxAttackRate ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[3].transform.localPosition * ( TempSecond / DrawTime ) );
			if (data.attackRange < data.maxAttackRange) vertexList.Add( Positioner[4].transform.localPosition * ( (float)data.attackRange / (float)data.maxAttackRange ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[4].transform.localPosition * ( TempSecond / DrawTime ) );
			if (data.toughness < data.maxToughness) vertexList.Add( Positioner[5].transform.localPosition * ( (float)data.toughness / (float)data.maxToughness ) * ( TempSecond / DrawTime ) );
			else vertexList.Add( Positioner[5].transform.localPosition * ( TempSecond / DrawTime ) );
			
			SetTrianglePoint( Positioner.Length );
			
			// Clearing the mesh before assigning vertices keeps stale triangle indices from
			// referring to a different vertex set.
			mesh.Clear();
			mesh.vertices = vertexList.ToArray();
			mesh.triangles = neighborVertex.ToArray();
			mesh.Optimize();
			mesh.RecalculateNormals();
			
			yield return null;
			// Time advances only after the frame has been shown, so the first frame drawn is at
			// progress zero.
			TempSecond += Time.deltaTime;
			StatusGraphPrinted = true;
		}
		yield return null;
	}
	
	/// <summary>
	/// Builds a fixed fan of six triangles from center vertex 0 around outer vertices 1 to 6,
	/// closing back at 1. It needs the seven vertices built above.
	/// </summary>
	void SetTrianglePoint( int VertexPoint ) 
	{
		neighborVertex.Clear();
		neighborVertex.Add( 0 );	neighborVertex.Add( 1 );	neighborVertex.Add( 2 );
		neighborVertex.Add( 0 );	neighborVertex.Add( 2 );	neighborVertex.Add( 3 );
		neighborVertex.Add( 0 );	neighborVertex.Add( 3 );	neighborVertex.Add( 4 );
		neighborVertex.Add( 0 );	neighborVertex.Add( 4 );	neighborVertex.Add( 5 );
		neighborVertex.Add( 0 );	neighborVertex.Add( 5 );	neighborVertex.Add( 6 );
		neighborVertex.Add( 0 );	neighborVertex.Add( 6 );	neighborVertex.Add( 1 );
	}
}
