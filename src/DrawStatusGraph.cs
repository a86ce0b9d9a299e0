/*
 * Animates a six-sided radar chart of a card's combat stats, built as a triangle fan mesh.
 * PrintStatusGraph spreads the Positioner transforms evenly around the centre at GraphMaxSize and
 * starts the draw coroutine. The coroutine rebuilds the mesh each frame over DrawTime seconds,
 * moving each stat point outward toward its share of the matching maximum. StatusGraphPrinted
 * stops redrawing until the object is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawStatusGraph : MonoBehaviour {

    /// <summary>
    /// Needs at least six entries: draw reads indices 0 to 5 for HP, attack, move speed, attack
    /// rate, reach and toughness.
    /// </summary>
    public Transform[] Positioner;
    public float GraphMaxSize;
    public float DrawTime;
    private bool StatusGraphPrinted;
    /// <summary>
    /// Taken from the MeshFilter in Start, so PrintStatusGraph must not run before Start.
    /// </summary>
    private Mesh mesh;

    List<Vector3> vertexList = new List<Vector3>();
    List<int> neighborVertex = new List<int>();

	// Use this for initialization
	void Start () {
        mesh = gameObject.GetComponent<MeshFilter>().mesh;
	}


    void OnDisable()
    {
        // Clearing the flag lets the chart animate again the next time it is printed after
        // re-enabling.
        StatusGraphPrinted = false;
    }

    public void PrintStatusGraph(CardDetailInformation data)
    {
        if (StatusGraphPrinted)
        {
            return;
        }

        for (int i = 0; i < Positioner.Length; i++)
        {
            // With six positioners, each axis is rotated 360/6 = 60 degrees times its index, so
            // index 3 points at 180 degrees. It is then pushed GraphMaxSize out along its rotated
            // up axis.
            Positioner[i].transform.localEulerAngles = new Vector3(0f, 0f, 360/Positioner.Length * i);
            Positioner[i].transform.localPosition = Vector3.zero;
            Positioner[i].transform.Translate(new Vector3(0f, GraphMaxSize, 0f));
        }

        StartCoroutine("draw", data);
    }


    private IEnumerator draw(CardDetailInformation data)
    {
        float TempSecond = 0;

        // The factor TempSecond / DrawTime grows each point linearly from the centre over DrawTime
        // seconds.
        while (TempSecond < DrawTime)
        {
            vertexList.Clear();
            vertexList.Add(new Vector3(0f, 0f, 0f));

            // HP 800 of MaxHP 1000 at three quarters of DrawTime places the point at 0.8 * 0.75 =
            // 0.6 of GraphMaxSize. A value at or above its maximum uses the full axis.
            if (data.HP < data.MaxHP)
            {
                vertexList.Add(Positioner[0].transform.localPosition * ((float)data.HP / (float)data.MaxHP) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[0].transform.localPosition * (TempSecond / DrawTime));
            }

            if (data.Attack < data.MaxAttack)
            {
                vertexList.Add(Positioner[1].transform.localPosition * ((float)data.Attack / (float)data.MaxAttack) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[1].transform.localPosition * (TempSecond / DrawTime));
            }

            if (data.MoveSpeed < data.MaxMoveSpeed)
            {
                vertexList.Add(Positioner[2].transform.localPosition * ((float)data.MoveSpeed / (float)data.MaxMoveSpeed) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[2].transform.localPosition * (TempSecond / DrawTime));
            }

            if (data.AttackRate < data.MaxAttackRate)
            {
                vertexList.Add(Positioner[3].transform.localPosition * (data.AttackRate / data.MaxAttackRate) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[3].transform.localPosition * (TempSecond / DrawTime));
            }

            if (data.AttackReach < data.MaxAttackReach)
            {
                vertexList.Add(Positioner[4].transform.localPosition * ((float)data.AttackReach / (float)data.MaxAttackReach) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[4].transform.localPosition * (TempSecond / DrawTime));
            }

            if (data.Toughness < data.MaxToughness)
            {
                vertexList.Add(Positioner[5].transform.localPosition * ((float)data.Toughness / (float)data.MaxToughness) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[5].transform.localPosition * (TempSecond / DrawTime));
            }

            SetTrianglePoint(Positioner.Length);

            mesh.Clear();
            mesh.vertices = vertexList.ToArray();
            mesh.triangles = neighborVertex.ToArray();
            mesh.Optimize();
            mesh.RecalculateNormals();

            yield return null;
            TempSecond += Time.deltaTime;
            // The flag is set after the first drawn frame, so later PrintStatusGraph calls return
            // early.
            StatusGraphPrinted = true;
        }

        yield return null;
    }

    /// <summary>
    /// Six fan triangles around centre vertex 0, each joining consecutive outer points 1 to 6. The
    /// last one closes from 6 back to 1.
    /// </summary>
    private void SetTrianglePoint(int VertexPoint)
    {
        neighborVertex.Clear();
        neighborVertex.Add(0);
        neighborVertex.Add(1);
        neighborVertex.Add(2);

        neighborVertex.Add(0);
        neighborVertex.Add(2);
        neighborVertex.Add(3);

        neighborVertex.Add(0);
        neighborVertex.Add(3);
        neighborVertex.Add(4);

        neighborVertex.Add(0);
        neighborVertex.Add(4);
        neighborVertex.Add(5);

        neighborVertex.Add(0);
        neighborVertex.Add(5);
        neighborVertex.Add(6);

        neighborVertex.Add(0);
        neighborVertex.Add(6);
        neighborVertex.Add(1);
    }

}
