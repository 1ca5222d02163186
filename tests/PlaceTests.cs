using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlaceTests : GameTest
{
    [Fact]
    public void PlaceStartShowsTheOverlayForPlay()
    {
        PlaceScene p = PlaceScene.Load("Longroad", s => { ApplicationModel.coins = 7; s.ui.hearts.SetActive(false); });
        UINoDestroy ui = p.ui;
        Assert.True(ui.gameObject.activeSelf);
        Assert.True(ui.hearts.activeSelf);
        Assert.False(ui.blackScreen.activeSelf || ui.travelingToText.activeSelf || ui.travelLocationText.activeSelf || ui.travelPanel.activeSelf || ui.score.activeSelf);
        Assert.Equal("7", GameObject.Find("GameUI/Money/MoneyText").GetComponent<Text>().text);
        Assert.Equal("Longroad", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(p.monk.activeInHierarchy);
    }
}
