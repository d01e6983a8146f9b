/// <summary>
/// One map of a cup's list, as MapView.ShowSelectGameMaps hands it to the map items.
/// </summary>
public class MapArgs
{
    public int id;
    public int sceneId;
    public int gameMode;
    public int limitCar;
    public bool locked;
    public int star;
    public int bestMin;
    public int bestSecond;
    public float bestMillisecond;
    public int lockedStarNum;
}
