/*
 * Creates 145 maps and splits them into five consecutive tiers, with AI acceleration and top speed
 * taken from GameData per tier. It unlocks the first map of each tier and tracks a current map. It
 * also remembers one index per tier, which is a position inside that tier's list, not a map id.
 * ContinerMap saves the current map's position into its tier's index, and OtherListMap returns to
 * that map when switching tiers. The Star properties sum StarNum over a tier.
 */
using System;
using System.Collections.Generic;
using LtInspector;
using UnityEngine;

public class MapManager 
{
    public static MapManager Instance;
    public List<Map> mapList = new List<Map>();
    public List<Map> Amateur = new List<Map>();
    public List<Map> Urban = new List<Map>();
    public List<Map> Club = new List<Map>();
    public List<Map> Professional = new List<Map>();
    public List<Map> Classic = new List<Map>();

    public Map currentMap;
    public int amateurCurrentMapIndex=0;
    public int urbanCurrentMapIndex = 0;
    public int clubCurrentMapIndex = 0;
    public int professionalCurrentMapIndex = 0;
    public int classicCurrentMapIndex = 0;
    public int limitTimeIndex = 0;

    
    public MapManager()
    {
        Instance = this;
        // Tier split by id: 0–9 Amateur (10 maps), 10–35 Urban (26), 36–65 Club (30), 66–94
        // Professional (29) and 95–144 Classic (50). GameData.aiAcc and aiCarMaxSpeed need at
        // least five entries.
        for (int i = 0; i < 145; i++)
        {
            var map = new Map(i);
            mapList.Add(map);

            if (i <= 9)
            {
                map.aiAcc = GameData.aiAcc[0];
                map.aiMaxSpeed = GameData.aiCarMaxSpeed[0];
                Amateur.Add(map);

            }

            else if (i <= 35 && i > 9)
            {
                map.aiAcc = GameData.aiAcc[1];
                map.aiMaxSpeed = GameData.aiCarMaxSpeed[1];
                Urban.Add(map);
               
            }
            else if (i <= 65 && i > 35)
            {
                map.aiAcc = GameData.aiAcc[2];
                map.aiMaxSpeed = GameData.aiCarMaxSpeed[2];
                Club.Add(map);
                
            }
            else if (i <= 94 && i > 65)
            {
                map.aiAcc = GameData.aiAcc[3];
                map.aiMaxSpeed = GameData.aiCarMaxSpeed[3];
                Professional.Add(map);

            }
            else if (i <= 144 && i > 94)
            {
                map.aiAcc = GameData.aiAcc[4];
                map.aiMaxSpeed = GameData.aiCarMaxSpeed[4];
                Classic.Add(map);
            }

          
        }

        // These ids are the first map of each tier under the split above. They must change if the
        // ranges change.
        mapList[0].Locked = false;
        mapList[10].Locked = false;
        mapList[36].Locked = false;
        mapList[66].Locked = false;
        mapList[95].Locked = false;

        // Must run after the unlocks above, so every tier has at least one unlocked map to point
        // at.
        InitIndex(Amateur, ref amateurCurrentMapIndex);
        InitIndex(Urban, ref urbanCurrentMapIndex);
        InitIndex(Club, ref clubCurrentMapIndex);
        InitIndex(Professional, ref professionalCurrentMapIndex);
        InitIndex(Classic, ref classicCurrentMapIndex);
        // Amateur starts at id 0, so its tier position is also its index in mapList.
        currentMap = mapList[amateurCurrentMapIndex];
        
    }

    /// <summary>
    /// Sums every map's stars. For example, stars 3, 2 and 0 give 5.
    /// </summary>
    public int AmateurStar
    {
        get
        {
            int n = 0;
            for (int i = 0; i < Amateur.Count; i++)
            {
                n += Amateur[i].StarNum;
            }
            return n;
        }
    }
    public int UrbanStar
    {
        get
        {
            var n = 0;
            for (int i = 0; i < Urban.Count; i++)
            {
                n += Urban[i].StarNum;
            }
            return n;
        }
    }

    public int ClubStar
    {
        get
        {
            var n = 0;
            for (int i = 0; i < Club.Count; i++)
            {
                n += Club[i].StarNum;
            }
            return n;
        }
    }

    public int ProfessionalStar
    {
        get
        {
            var n = 0;
            for (int i = 0; i < Professional.Count; i++)
            {
                n += Professional[i].StarNum;
            }
            return n;
        }
    }

    public int ClassicStar
    {
        get
        {
            var n = 0;
            for (int i = 0; i < Classic.Count; i++)
            {
                n += Classic[i].StarNum;
            }
            return n;
        }
    }



    /// <summary>
    /// Keeps the highest unlocked position. If nothing is unlocked, index stays at the value passed
    /// in.
    /// </summary>
    private void InitIndex(List<Map> maps,ref int index)
    {
        for (int i = 0; i < maps.Count; i++)
        {
            if (!maps[i].Locked)
            {
                index = i;
            }
        }
    }

    /// <summary>
    /// Tiers are checked in order. A currentMap found in none of them leaves every index unchanged.
    /// </summary>
    public void ContinerMap()
    {
        if (Amateur.Contains(currentMap))
        {
            amateurCurrentMapIndex = Amateur.IndexOf(currentMap);

        }
        else if (Urban.Contains(currentMap))
        {
            urbanCurrentMapIndex = Urban.IndexOf(currentMap);

        }
        else if (Club.Contains(currentMap))
        {
            clubCurrentMapIndex = Club.IndexOf(currentMap);

        }
        else if (Professional.Contains(currentMap))
        {
            professionalCurrentMapIndex = Professional.IndexOf(currentMap);

        }
        else if (Classic.Contains(currentMap))
        {
            classicCurrentMapIndex = Classic.IndexOf(currentMap);

        }
    }

    public void UpdateCurrentMapList()
    {
        // Relies on Id equalling the map's position in mapList, as the constructor builds it. At
        // id 144 nothing changes. It moves forward only if the next map is unlocked, and it can
        // cross a tier boundary, for example from 9 to 10, without touching the tier indices.
        if(currentMap != mapList[mapList.Count-1] )
        {
            if(!mapList[currentMap.Id+1].Locked)
            currentMap = mapList[currentMap.Id+1];
        }
    }

    /// <summary>
    /// Like InitIndex, but it makes the last unlocked map of the list current.
    /// </summary>
    private void SelectedNexMap(List<Map> maps)
    {
        for (int i = 0; i < maps.Count; i++)
        {
            if (!maps [i].Locked)
            {
                currentMap = maps [i];
            } 
        }

    }

    /// <summary>
    /// Levels 0–4 follow tier order. Any other value leaves currentMap unchanged.
    /// </summary>
    public void OtherListMap(int level)
    {
        switch (level)
        {
            case 0:
                currentMap = Amateur[amateurCurrentMapIndex];
                break;
            case 1:
                currentMap = Urban[urbanCurrentMapIndex];
                break;
            case 2:
                currentMap = Club[clubCurrentMapIndex];
                break;
            case 3:
                currentMap = Professional[professionalCurrentMapIndex];
                break;
            case 4:
                currentMap = Classic[classicCurrentMapIndex];
                break;
        }
    }

  
}
