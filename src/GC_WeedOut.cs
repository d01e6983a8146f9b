/*
 * Runs an elimination race: every 20 seconds of race time the last-placed car is destroyed. The
 * race ends when one car is left or when the player is the last-placed car. The lap label is
 * hidden and a countdown to the next elimination is shown instead. The timer override drives both
 * the clock display and the elimination schedule, and stars go by finishing place.
 */
using UnityEngine;

public class GC_WeedOut : GameControll {

    public GC_WeedOut() {
        PanelBase<GameInfoView>.Instance.txtLap.gameObject.SetActive(false);
        //屏蔽圈数
        PanelBase<GameInfoView>.Instance.txtNexteltminationTime.transform.parent.gameObject.SetActive(true);//显示距离下一个淘汰车时间的
    }

    protected override void CalculateStar(int rank) {
        // First to third place earn three, two and one stars. Lower places keep star at its prior
        // value.
        switch (rank) {
            case 1:
                star = 3;
                MapManager.Instance.currentMap.StarNum = 3;
                break;
            case 2:
                star = 2;
                MapManager.Instance.currentMap.StarNum = 2;
                break;
            case 3:
                star = 1;
                MapManager.Instance.currentMap.StarNum = 1;
                break;
        }
        StarChange();
    }

    public override void CalculateAndUpdateTime() {
        if (start) {
            millisecond += Time.deltaTime;
            if (millisecond >= 1) {
                millisecond--;
                second++;
                // weedOutTimer counts whole seconds since the last elimination, and the label
                // shows what remains, e.g. 20 - 7 = 13.
                weedOutTimer++;
                PanelBase<GameInfoView>.Instance.txtNexteltminationTime.text = (20 - weedOutTimer).ToString();
                if (second >= 60) {
                    minute++;
                    second = 0;
                    PanelBase<GameInfoView>.Instance.txtMinute.text = minute.ToString(mm) + m;
                    if (mapFrist) {
                        PanelBase<GameInfoView>.Instance.txtBestMinute.text = minute.ToString(mm) + m;
                    }
                }
                PanelBase<GameInfoView>.Instance.txtSecond.text = second.ToString(mm) + m;
                if (mapFrist) {
                    PanelBase<GameInfoView>.Instance.txtBestSecond.text = second.ToString(mm) + m;
                }
                // Reset after WeekOut so the next elimination comes 20 seconds later. If WeekOut
                // ended the race, start is false and the clock stops.
                if (weedOutTimer == 20) {
                    WeekOut();
                    weedOutTimer = 0;
                }
            }
            txtUpdateTimer += Time.deltaTime;
            // Labels refresh every 0.05 s here, twice as often as in the base clock.
            if (txtUpdateTimer > 0.05f) {
                txtUpdateTimer = 0;
                PanelBase<GameInfoView>.Instance.txtCurrentSpeed.text = playerCarControll.CurrentSpeed.ToString(mmm);
                PanelBase<GameInfoView>.Instance.txtMilliSecond.text = (millisecond * 100).ToString(mm);
                if (mapFrist) {
                    PanelBase<GameInfoView>.Instance.txtBestMilliSecond.text = (millisecond * 100).ToString(mm);
                }
            }
        }
    }
    public  void WeekOut() {
        int index = 0;
        // The largest rank value is last place; on ties the earliest index is kept.
        for (int i = 0; i < cars.Count; i++) {
            if (cars[i].rank > cars[index].rank) {
                index = i;
            }
        }
        // If the player is last, the race ends without removing the car, so GameOver can still
        // read the player's rank.
        if (cars[index] != playerAICarControll) {
            Object.Destroy(cars[index].gameObject);
            cars.RemoveAt(index);
            PanelBase<GameInfoView>.Instance.txtCarsNum.text = "/"+cars.Count;
            if (cars.Count == 1) {
                GameOver();
            }
        }
        else {
            GameOver();
        }
    }
}
