/*
 * Animates a five-sided radar chart of a card's elemental resistances, built as a triangle fan
 * mesh. PrintAttributeGraph spaces the Positioner transforms evenly around the centre at
 * GraphMaxSize and starts the draw coroutine. The coroutine rebuilds the mesh every frame over
 * DrawTime seconds, growing each point toward its value's share of the maximum.
 * AttributeGraphPrinted blocks redrawing until the object is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawAttributeGraph : MonoBehaviour {

    /// <summary>
    /// Needs at least five entries: draw reads indices 0 to 4 for fire, water, wind, light and
    /// dark.
    /// </summary>
    public Transform[] Positioner;
    public float GraphMaxSize;
    public float DrawTime;
    private bool AttributeGraphPrinted;
    /// <summary>
    /// Taken from the MeshFilter in Start, so PrintAttributeGraph must not run before Start.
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
        // Clearing the flag lets the graph animate again the next time it is printed after
        // re-enabling.
        AttributeGraphPrinted = false;
    }

    public void PrintAttributeGraph(CardDetailInformation data)
    {
        if (AttributeGraphPrinted)
        {
            return;
        }

        for (int i = 0; i < Positioner.Length; i++)
        {
            // With five positioners, integer division gives 360/5 = 72 degrees per index.
            // Translate then moves each one GraphMaxSize along its own rotated up axis.
            Positioner[i].transform.localEulerAngles = new Vector3(0f, 0f, 360 / Positioner.Length * i);
            Positioner[i].transform.localPosition = Vector3.zero;
            Positioner[i].transform.Translate(new Vector3(0f, GraphMaxSize, 0f));
        }

        StartCoroutine("draw", (CardDetailInformation)data);
    }

    private IEnumerator draw(CardDetailInformation data)
    {
        float TempSecond = 0f;

        // Each frame scales the points by TempSecond / DrawTime, so the chart grows linearly from
        // the centre.
        while (TempSecond < DrawTime)
        {
            vertexList.Clear();
            // Vertex 0 is the centre shared by every triangle.
            vertexList.Add(new Vector3(0f, 0f, 0f));

            // A value at or above its maximum uses the full axis. For example, VersusFire 30 of
            // MaxVsFire 60 at half of DrawTime places the point at 0.5 * 0.5 = 0.25 of
            // GraphMaxSize.
            if (data.VersusFire < data.MaxVsFire)
            {
                vertexList.Add(Positioner[0].transform.localPosition * ((float)data.VersusFire / (float)data.MaxVsFire) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[0].transform.localPosition * (TempSecond / DrawTime));
            }

            if (data.VersusWater < data.MaxVsWater)
            {
                vertexList.Add(Positioner[1].transform.localPosition * ((float)data.VersusWater / (float)data.MaxVsWater) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[1].transform.localPosition * (TempSecond / DrawTime));
            }

            if (data.VersusWind < data.MaxVsWind)
            {
                vertexList.Add(Positioner[2].transform.localPosition * ((float)data.VersusWind / (float)data.MaxVsWind) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[2].transform.localPosition * (TempSecond / DrawTime));
            }

            if (data.VersusLight < data.MaxVsLight)
            {
                vertexList.Add(Positioner[3].transform.localPosition * ((float)data.VersusLight / (float)data.MaxVsLight) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[3].transform.localPosition * (TempSecond / DrawTime));
            }

            if (data.VersusDark < data.MaxVsDark)
            {
                vertexList.Add(Positioner[4].transform.localPosition * ((float)data.VersusDark / (float)data.MaxVsDark) * (TempSecond / DrawTime));
            }
            else
            {
                vertexList.Add(Positioner[4].transform.localPosition * (TempSecond / DrawTime));
            }

            SetTrianglePoint(Positioner.Length);

            mesh.Clear();
            mesh.vertices = vertexList.ToArray();
            mesh.triangles = neighborVertex.ToArray();
            mesh.Optimize();
            mesh.RecalculateNormals();

            yield return null;
            TempSecond += Time.deltaTime;
            // The flag is set once the first frame has been drawn, so later PrintAttributeGraph
            // calls return early.
            AttributeGraphPrinted = true;
        }
        yield return null;

    }
    /// <summary>
    /// Builds five fan triangles, each joining centre vertex 0 with two neighbouring outer points.
    /// The last triangle closes from vertex 5 back to 1.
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
        neighborVertex.Add(1);
    }
}
