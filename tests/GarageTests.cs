using Xunit;

public class GarageTests
{
    [Fact]
    public void FirstStartOpensTheFirstMapOfEachCupAndShowsTheMenu()
    {
        if (Fresh.Run(this)) return;
        using var game = new Play();
        Assert.Equal(1000, PlayerManager.Instance.Coins);
        Assert.Equal(5, PlayerManager.Instance.Tickets);
        Assert.Equal(3, PlayerManager.Instance.Nos);
        Assert.False(CarManager.Instance.cars[0].Locked);
        Assert.All(CarManager.Instance.cars.GetRange(1, 12), c => Assert.True(c.Locked));
        foreach (int first in new[] { 0, 10, 36, 66, 95 }) Assert.False(MapManager.Instance.mapList[first].Locked);
        Assert.Equal(140, MapManager.Instance.mapList.FindAll(m => m.Locked).Count);
        Assert.Contains("txtTapToPlay: Tap to play", game.Screen);
    }

    [Fact]
    public void PlayOpensTheGarageAndBackReturnsToTheMenu()
    {
        if (Fresh.Run(this)) return;
        using var game = new Play();
        game.Tap("btnPlay", 1);
        string garage = game.Screen;
        Assert.Contains("txtPlayerCoins: 1000 | txtPlayerTickets: 5 | txtPlayerNos: 3 | txtPlayerStars: 0", garage);
        Assert.Contains("txtCarName: Sparrow", garage);
        Assert.DoesNotContain("[MenuView]", garage);
        game.Tap("btnBack", 1);
        Assert.Contains("[MenuView]", game.Screen);
        Assert.DoesNotContain("[CarsView]", game.Screen);
    }
}
