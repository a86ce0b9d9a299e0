using StandIn;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class NguiTests
{
	[Fact]
	public void TweenAlphaReachesItsTargetAfterItsDurationAndCallsOnFinished()
	{
		Host.Reset();
		GameObject go = new GameObject("Fader");
		UITexture texture = go.AddComponent<UITexture>();
		TweenAlpha tween = go.AddComponent<TweenAlpha>();
		int finished = 0;
		tween.AddOnFinished(() => finished++);
		tween.from = 0f;
		tween.to = 1f;
		tween.duration = 1f;
		tween.ResetToBeginning();
		tween.PlayForward();
		Assert.Equal(0f, texture.alpha);

		for (int i = 0; i < 5; i++)
		{
			Host.Step(0.1f);
		}
		Assert.Equal(0.5f, texture.alpha, 3);
		Assert.Equal(0, finished);

		for (int i = 0; i < 6; i++)
		{
			Host.Step(0.1f);
		}
		Assert.Equal(1f, texture.alpha);
		Assert.Equal(1, finished);
		Assert.False(tween.enabled);
	}

	[Fact]
	public void GridRepositionLaysOutActiveChildrenInOrder()
	{
		Host.Reset();
		UIGrid grid = new GameObject("Grid").AddComponent<UIGrid>();
		grid.cellWidth = 100f;
		grid.cellHeight = 50f;
		grid.maxPerLine = 2;
		Transform[] rows = new Transform[4];
		for (int i = 0; i < rows.Length; i++)
		{
			rows[i] = new GameObject("Row" + i).transform;
			rows[i].parent = grid.transform;
		}
		rows[1].gameObject.SetActive(false);

		grid.Reposition();

		Assert.Equal(new[] { rows[0], rows[2], rows[3] }, grid.GetChildList());
		Assert.Equal(new Vector3(0f, 0f, 0f), rows[0].localPosition);
		Assert.Equal(new Vector3(100f, 0f, 0f), rows[2].localPosition);
		Assert.Equal(new Vector3(0f, -50f, 0f), rows[3].localPosition);
		Assert.Equal(2, grid.GetIndex(rows[3]));
	}

	[Fact]
	public void CenterOnCallsOnCenterAndSpringsThePanelToTheChild()
	{
		Host.Reset();
		GameObject view = new GameObject("ScrollView");
		UIPanel panel = view.AddComponent<UIPanel>();
		view.AddComponent<UIScrollView>();
		GameObject grid = new GameObject("Grid");
		grid.transform.parent = view.transform;
		UICenterOnChild center = grid.AddComponent<UICenterOnChild>();
		Transform[] pages = new Transform[3];
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i] = new GameObject("Page" + i).transform;
			pages[i].parent = grid.transform;
			pages[i].localPosition = new Vector3(200f * i, 0f, 0f);
		}
		GameObject centered = null;
		center.onCenter = go => centered = go;

		center.CenterOn(pages[2]);

		Assert.Same(pages[2].gameObject, centered);
		Assert.Same(pages[2].gameObject, center.centeredObject);
		for (int i = 0; i < 60; i++)
		{
			Host.Step(0.05f);
		}
		Assert.Equal(-400f, view.transform.localPosition.x);
		Assert.Equal(400f, panel.clipOffset.x);
		Assert.False(view.GetComponent<SpringPanel>().enabled);
	}
}
