/*
 * Sets up a race scene. It picks the level for the current map (or level 0 in the guide scene),
 * destroys the other levels and creates the game controller for the map's mode. It then starts a
 * random background track and hands the AI waypoints and spawn point to the controller. Each
 * physics step forwards to GameMgr.GameUpdate and each late update to the controller, while
 * StarGame flies the intro camera through three start/end pose pairs before removing it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class GamePlay : MonoBehaviour
{
    public static GamePlay Instance;
    public bool guideScene;
    public Level currentLevel;
    public Level[] levels = null;
    public RankWaypointsContainer rankWay;
    public RCC_AIWaypointsContainer[] aiways;
    int lateUpdateCountdown = 1;

    // Use this for initialization
    void Start () {
	    Instance = this;
		// The map's sceneLevel indexes levels; the guide override replaces the result afterwards,
		// so this lookup still runs and must be in range.
		currentLevel=levels[MapManager.Instance.currentMap.sceneLevel];
        if (guideScene)
        {
            currentLevel = levels[0];
        }
        GameMgr.Instance.gameControll=GameControll.CreateControl(guideScene,MapManager.Instance.currentMap.gameMode);
        currentLevel.gameObject.SetActive(true);
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i]!=currentLevel)
            {
                Destroy(levels[i].gameObject);
            }
        }
        if (SoundManager.Instance!=null)
        {

            // Integer Random.Range excludes 5, so this picks BGM1 through BGM4.
            int bgm = Random.Range(1, 5);


            SoundManager.Instance.PlayBGM("BGM" + bgm);

            SoundManager.Instance.BGMVolume = 1;
        }
        
        // The calls go in order GameStart, InitPlayer, LoadMaps, all on the controller created
        // above.
        GameMgr.Instance.gameControll.GameStart(aiways, currentLevel.aiSpawnPoint);
        GameMgr.Instance.gameControll.InitPlayer();
        GameMgr.Instance.gameControll.LoadMaps();

        GameMgr.bp = BackPanel.Cars;
    }

    private void FixedUpdate()
    {
        GameMgr.Instance.GameUpdate();
    }
    private void LateUpdate()
    {
        // With the reset to 1 the counter reaches zero every frame, so the controller's LateUpdate
        // runs each frame.
        lateUpdateCountdown--;
        if (lateUpdateCountdown==0)
        {
            GameMgr.Instance.gameControll.LateUpdate();
            lateUpdateCountdown = 1;
        }
    }

    public IEnumerator StarGame()
    {
        currentLevel.fireEndPos.gameObject.SetActive(false);
        RCC_Camera.Instance.cam.enabled = false;
        float timer = 0;
        // Each segment lasts two seconds as timer/2 runs from 0 to 1; Lerp clamps t, so a final
        // step past 2 just holds the end pose.
        while (timer < 2)
        {
            timer += Time.deltaTime;
            yield return timer;
            currentLevel.camera.transform.position = Vector3.Lerp(currentLevel.pos0start.position, currentLevel.pos0end.position, (timer/2));
            currentLevel.camera.transform.rotation = Quaternion.Lerp(currentLevel.pos0start.rotation,currentLevel.pos0end.rotation, (timer / 2));
        }
        timer = 0;
        while (timer < 2)
        {
            timer += Time.deltaTime;
            yield return timer;
            currentLevel.camera.transform.position = Vector3.Lerp(currentLevel.pos1start.position, currentLevel.pos1end.position, (timer / 2));
            currentLevel.camera.transform.rotation = Quaternion.Lerp(currentLevel.pos1start.rotation, currentLevel.pos1end.rotation, (timer / 2));
        }
        timer = 0;
        while (timer < 2)
        {
            timer += Time.deltaTime;
            yield return timer;
            currentLevel.camera.transform.position = Vector3.Lerp(currentLevel.pos2start.position, currentLevel.pos2end.position, (timer / 2));
            currentLevel.camera.transform.rotation = Quaternion.Lerp(currentLevel.pos2start.rotation, currentLevel.pos2end.rotation, (timer / 2));
        }
        // The intro camera is destroyed after the third segment; the RCC_Camera camera disabled at
        // the start is not re-enabled here.
        Destroy(currentLevel.camera.gameObject);
        yield return new WaitForSeconds(5);
        if (currentLevel.fireStartPos)
        {
            Destroy(currentLevel.fireStartPos.gameObject);
        }
    }
}
