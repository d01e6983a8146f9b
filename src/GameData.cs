/// <summary>
/// Static design tables for cars, upgrades, maps, cups and shop items.
/// Car tables are indexed by car id (13 cars), map tables by map id (145 maps:
/// Amateur 0-9, Urban 10-35, Club 36-65, Professional 66-94, Classic 95-144),
/// cup tables by cup index (0 Amateur to 4 Classic).
/// </summary>
public class GameData
{
	// ---------------- Cars ----------------

	// CarLevel per car: 0 = C, 1 = B, 2 = A, 3 = S.
	public static int[] CarLevel = new int[] { 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 3, 3, 3 };
	// 0 = bought and upgraded with coins, 1 = with diamonds.
	public static int[] coinsOrDia = new int[] { 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1 };
	// Purchase price in the car's currency. Car 0 is free and open from the start.
	public static int[] price = new int[] { 0, 3000, 5000, 8000, 12000, 16000, 20000, 60, 90, 120, 180, 250, 350 };

	// Upgrade prices [car][current level 0..3], paid in the car's currency.
	public static int[][] upMaxSpeed = new int[][] {
		new int[] { 800, 1450, 2400, 4000 },	// car 0
		new int[] { 1100, 2000, 3300, 5500 },	// car 1
		new int[] { 1400, 2500, 4200, 7000 },	// car 2
		new int[] { 1700, 3050, 5100, 8500 },	// car 3
		new int[] { 2000, 3600, 6000, 10000 },	// car 4
		new int[] { 2300, 4150, 6900, 11500 },	// car 5
		new int[] { 2600, 4700, 7800, 13000 },	// car 6
		new int[] { 8, 16, 24, 40 },	// car 7
		new int[] { 11, 22, 33, 55 },	// car 8
		new int[] { 14, 28, 42, 70 },	// car 9
		new int[] { 17, 34, 51, 85 },	// car 10
		new int[] { 20, 40, 60, 100 },	// car 11
		new int[] { 23, 46, 69, 115 },	// car 12
	};
	public static int[][] upBrake = new int[][] {
		new int[] { 650, 1150, 1900, 3200 },	// car 0
		new int[] { 900, 1600, 2650, 4400 },	// car 1
		new int[] { 1100, 2000, 3350, 5600 },	// car 2
		new int[] { 1350, 2450, 4100, 6800 },	// car 3
		new int[] { 1600, 2900, 4800, 8000 },	// car 4
		new int[] { 1850, 3300, 5500, 9200 },	// car 5
		new int[] { 2100, 3750, 6250, 10400 },	// car 6
		new int[] { 6, 13, 19, 32 },	// car 7
		new int[] { 9, 18, 26, 44 },	// car 8
		new int[] { 11, 22, 34, 56 },	// car 9
		new int[] { 14, 27, 41, 68 },	// car 10
		new int[] { 16, 32, 48, 80 },	// car 11
		new int[] { 18, 37, 55, 92 },	// car 12
	};
	public static int[][] upFuel = new int[][] {
		new int[] { 700, 1300, 2150, 3600 },	// car 0
		new int[] { 1000, 1800, 2950, 4950 },	// car 1
		new int[] { 1250, 2250, 3800, 6300 },	// car 2
		new int[] { 1550, 2750, 4600, 7650 },	// car 3
		new int[] { 1800, 3250, 5400, 9000 },	// car 4
		new int[] { 2050, 3750, 6200, 10350 },	// car 5
		new int[] { 2350, 4200, 7000, 11700 },	// car 6
		new int[] { 7, 14, 22, 36 },	// car 7
		new int[] { 10, 20, 30, 50 },	// car 8
		new int[] { 13, 25, 38, 63 },	// car 9
		new int[] { 15, 31, 46, 76 },	// car 10
		new int[] { 18, 36, 54, 90 },	// car 11
		new int[] { 21, 41, 62, 104 },	// car 12
	};
	public static int[][] upAcc = new int[][] {
		new int[] { 800, 1450, 2400, 4000 },	// car 0
		new int[] { 1100, 2000, 3300, 5500 },	// car 1
		new int[] { 1400, 2500, 4200, 7000 },	// car 2
		new int[] { 1700, 3050, 5100, 8500 },	// car 3
		new int[] { 2000, 3600, 6000, 10000 },	// car 4
		new int[] { 2300, 4150, 6900, 11500 },	// car 5
		new int[] { 2600, 4700, 7800, 13000 },	// car 6
		new int[] { 8, 16, 24, 40 },	// car 7
		new int[] { 11, 22, 33, 55 },	// car 8
		new int[] { 14, 28, 42, 70 },	// car 9
		new int[] { 17, 34, 51, 85 },	// car 10
		new int[] { 20, 40, 60, 100 },	// car 11
		new int[] { 23, 46, 69, 115 },	// car 12
	};

	// Stats [car][level 0..4]. Shown against 300 km/h, 5000 brake, 30 s nitro and 8000 acceleration.
	public static float[][] carSpeed = new float[][] {
		new float[] { 150f, 160f, 170f, 180f, 190f },	// car 0
		new float[] { 157f, 167f, 177f, 187f, 197f },	// car 1
		new float[] { 164f, 174f, 184f, 194f, 204f },	// car 2
		new float[] { 171f, 182f, 193f, 204f, 215f },	// car 3
		new float[] { 178f, 189f, 200f, 211f, 222f },	// car 4
		new float[] { 185f, 196f, 207f, 218f, 229f },	// car 5
		new float[] { 192f, 204f, 216f, 228f, 240f },	// car 6
		new float[] { 199f, 211f, 223f, 235f, 247f },	// car 7
		new float[] { 206f, 218f, 230f, 242f, 254f },	// car 8
		new float[] { 213f, 226f, 239f, 252f, 265f },	// car 9
		new float[] { 220f, 233f, 246f, 259f, 272f },	// car 10
		new float[] { 227f, 240f, 253f, 266f, 279f },	// car 11
		new float[] { 234f, 248f, 262f, 276f, 290f },	// car 12
	};
	public static float[][] carBrake = new float[][] {
		new float[] { 1500f, 1800f, 2100f, 2400f, 2700f },	// car 0
		new float[] { 1650f, 1960f, 2270f, 2580f, 2890f },	// car 1
		new float[] { 1800f, 2120f, 2440f, 2760f, 3080f },	// car 2
		new float[] { 1950f, 2280f, 2610f, 2940f, 3270f },	// car 3
		new float[] { 2100f, 2440f, 2780f, 3120f, 3460f },	// car 4
		new float[] { 2250f, 2600f, 2950f, 3300f, 3650f },	// car 5
		new float[] { 2400f, 2760f, 3120f, 3480f, 3840f },	// car 6
		new float[] { 2550f, 2920f, 3290f, 3660f, 4030f },	// car 7
		new float[] { 2700f, 3080f, 3460f, 3840f, 4220f },	// car 8
		new float[] { 2850f, 3240f, 3630f, 4020f, 4410f },	// car 9
		new float[] { 3000f, 3400f, 3800f, 4200f, 4600f },	// car 10
		new float[] { 3150f, 3560f, 3970f, 4380f, 4790f },	// car 11
		new float[] { 3300f, 3720f, 4140f, 4560f, 4980f },	// car 12
	};
	public static float[][] carFuel = new float[][] {
		new float[] { 10f, 12f, 14f, 16f, 18f },	// car 0
		new float[] { 11f, 13f, 15f, 17f, 19f },	// car 1
		new float[] { 12f, 14f, 16f, 18f, 20f },	// car 2
		new float[] { 13f, 15f, 17f, 19f, 21f },	// car 3
		new float[] { 14f, 16f, 18f, 20f, 22f },	// car 4
		new float[] { 15f, 17f, 19f, 21f, 23f },	// car 5
		new float[] { 16f, 18f, 20f, 22f, 24f },	// car 6
		new float[] { 17f, 19f, 21f, 23f, 25f },	// car 7
		new float[] { 18f, 20f, 22f, 24f, 26f },	// car 8
		new float[] { 19f, 21f, 23f, 25f, 27f },	// car 9
		new float[] { 20f, 22f, 24f, 26f, 28f },	// car 10
		new float[] { 21f, 23f, 25f, 27f, 29f },	// car 11
		new float[] { 22f, 24f, 26f, 28f, 30f },	// car 12
	};
	public static float[][] carAcc = new float[][] {
		new float[] { 2500f, 3000f, 3500f, 4000f, 4500f },	// car 0
		new float[] { 2700f, 3220f, 3740f, 4260f, 4780f },	// car 1
		new float[] { 2900f, 3440f, 3980f, 4520f, 5060f },	// car 2
		new float[] { 3100f, 3660f, 4220f, 4780f, 5340f },	// car 3
		new float[] { 3300f, 3880f, 4460f, 5040f, 5620f },	// car 4
		new float[] { 3500f, 4100f, 4700f, 5300f, 5900f },	// car 5
		new float[] { 3700f, 4320f, 4940f, 5560f, 6180f },	// car 6
		new float[] { 3900f, 4540f, 5180f, 5820f, 6460f },	// car 7
		new float[] { 4100f, 4760f, 5420f, 6080f, 6740f },	// car 8
		new float[] { 4300f, 4980f, 5660f, 6340f, 7020f },	// car 9
		new float[] { 4500f, 5200f, 5900f, 6600f, 7300f },	// car 10
		new float[] { 4700f, 5420f, 6140f, 6860f, 7580f },	// car 11
		new float[] { 4900f, 5640f, 6380f, 7120f, 7860f },	// car 12
	};

	// ---------------- Maps ----------------

	// GameMode per map: 0 Classics, 1 WeedOut, 2 LimitTime, 3 TestDrive, 4 OneVsOne.
	public static int[] gamemode = new int[] {
		0, 4, 2, 1, 3, 0, 0, 2, 4, 0,	// Amateur 0-9
		0, 2, 0, 1, 0, 0, 4, 0, 3, 0, 0, 2, 0, 1, 0, 0, 4, 0, 3, 0, 0, 2, 0, 1, 0, 0,	// Urban 10-35
		0, 0, 1, 0, 0, 4, 0, 3, 0, 0, 2, 0, 1, 0, 0, 4, 0, 3, 0, 0, 2, 0, 1, 0, 0, 4, 0, 3, 0, 0,	// Club 36-65
		0, 1, 0, 0, 4, 0, 3, 0, 0, 2, 0, 1, 0, 0, 4, 0, 3, 0, 0, 2, 0, 1, 0, 0, 4, 0, 3, 0, 0,	// Professional 66-94
		0, 0, 0, 4, 0, 3, 0, 0, 2, 0, 1, 0, 0, 4, 0, 3, 0, 0, 2, 0, 1, 0, 0, 4, 0,	// Classic 95-119
		3, 0, 0, 2, 0, 1, 0, 0, 4, 0, 3, 0, 0, 2, 0, 1, 0, 0, 4, 0, 3, 0, 0, 2, 0,	// Classic 120-144
	};
	// Required CarLevel per map: 0 C, 1 B, 2 A, 3 S, 4 AnyCar.
	public static int[] limitcar = new int[] {
		4, 4, 4, 4, 4, 0, 4, 4, 1, 4,	// Amateur 0-9
		4, 4, 0, 4, 4, 1, 4, 4, 0, 4, 4, 1, 4, 4, 0, 4, 4, 1, 4, 4, 0, 4, 4, 1, 4, 4,	// Urban 10-35
		4, 4, 0, 4, 4, 1, 4, 4, 2, 4, 4, 0, 4, 4, 1, 4, 4, 2, 4, 4, 0, 4, 4, 1, 4, 4, 2, 4, 4, 0,	// Club 36-65
		4, 4, 1, 4, 4, 2, 4, 4, 3, 4, 4, 1, 4, 4, 2, 4, 4, 3, 4, 4, 1, 4, 4, 2, 4, 4, 3, 4, 4,	// Professional 66-94
		4, 4, 2, 4, 4, 3, 4, 4, 1, 4, 4, 2, 4, 4, 3, 4, 4, 1, 4, 4, 2, 4, 4, 3, 4,	// Classic 95-119
		4, 1, 4, 4, 2, 4, 4, 3, 4, 4, 1, 4, 4, 2, 4, 4, 3, 4, 4, 1, 4, 4, 2, 4, 4,	// Classic 120-144
	};
	// Race scene per map (scene name is this number), 0..4.
	public static int[] sceneID = new int[] {
		0, 1, 2, 3, 4, 0, 1, 2, 3, 4,	// Amateur 0-9
		1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1,	// Urban 10-35
		2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1,	// Club 36-65
		3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1,	// Professional 66-94
		4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3,	// Classic 95-119
		4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3,	// Classic 120-144
	};
	// Level inside the scene: 0 forward, 1 backward.
	public static int[] levelindex = new int[] {
		0, 0, 0, 0, 0, 1, 1, 1, 1, 1,	// Amateur 0-9
		0, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1,	// Urban 10-35
		0, 0, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0,	// Club 36-65
		0, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0,	// Professional 66-94
		0, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1,	// Classic 95-119
		1, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0, 0, 0,	// Classic 120-144
	};
	// Laps per map; WeedOut and TestDrive maps have laps enough for every car but one to leave first.
	public static int[] lap = new int[] {
		2, 1, 1, 10, 10, 2, 2, 2, 2, 3,	// Amateur 0-9
		2, 3, 2, 10, 2, 2, 1, 3, 10, 2, 2, 1, 2, 10, 2, 3, 1, 2, 10, 3, 2, 2, 2, 10, 2, 2,	// Urban 10-35
		2, 2, 10, 3, 2, 1, 2, 10, 2, 2, 1, 3, 10, 2, 2, 1, 2, 10, 2, 3, 2, 2, 10, 3, 2, 1, 2, 10, 2, 2,	// Club 36-65
		3, 10, 3, 2, 2, 3, 10, 2, 3, 1, 3, 10, 3, 3, 2, 2, 10, 3, 3, 2, 3, 10, 3, 2, 2, 3, 10, 2, 3,	// Professional 66-94
		3, 3, 3, 2, 3, 10, 3, 2, 1, 3, 10, 2, 3, 2, 3, 10, 3, 3, 2, 2, 10, 3, 3, 2, 3,	// Classic 95-119
		10, 3, 2, 3, 3, 10, 2, 3, 2, 3, 10, 3, 3, 1, 2, 10, 3, 3, 2, 3, 10, 3, 2, 2, 3,	// Classic 120-144
	};
	// Total stars that unlock each map. The first map of each cup is 0.
	public static int[] unLockedMapStars = new int[] {
		0, 2, 4, 6, 8, 10, 12, 14, 16, 18,	// Amateur 0-9
		0, 17, 19, 21, 23, 25, 27, 29, 31, 33, 35, 37, 39, 41, 43, 45, 47, 49, 51, 53, 55, 57, 59, 61, 63, 65,	// Urban 10-35
		0, 62, 64, 66, 68, 70, 72, 74, 76, 78, 80, 82, 84, 86, 88, 90, 92, 94, 96, 98, 100, 102, 104, 106, 108, 110, 112, 114, 116, 118,	// Club 36-65
		0, 132, 134, 136, 138, 140, 142, 144, 146, 148, 150, 152, 154, 156, 158, 160, 162, 164, 166, 168, 170, 172, 174, 176, 178, 180, 182, 184, 186,	// Professional 66-94
		0, 212, 214, 216, 218, 220, 222, 224, 226, 228, 230, 232, 234, 236, 238, 240, 242, 244, 246, 248, 250, 252, 254, 256, 258,	// Classic 95-119
		260, 262, 264, 266, 268, 270, 272, 274, 276, 278, 280, 282, 284, 286, 288, 290, 292, 294, 296, 298, 300, 302, 304, 306, 308,	// Classic 120-144
	};

	// Time limit in seconds for each LimitTime map, in map order (30 s per lap plus 20 s).
	public static float[] limitTimePassTime = new float[] { 50f, 80f, 110f, 50f, 80f, 50f, 80f, 50f, 80f, 50f, 80f, 110f, 50f, 80f };

	// ---------------- Cups ----------------

	// Per cup: Amateur, Urban, Club, Professional, Classic.
	public static int[] aiAcc = new int[] { 2500, 3300, 4200, 5100, 6000 };
	public static int[] aiCarMaxSpeed = new int[] { 110, 130, 150, 170, 190 };
	public static int[] unLcokedStars = new int[] { 0, 15, 60, 130, 210 };
	public static int[] unLockedDiamond = new int[] { 0, 20, 40, 60, 80 };

	// ---------------- Shop ----------------

	// Diamonds per product id: 100, 210, 340, 600, 950, 2000, 3500, 7500 .diamonds.
	public static int[] diamonds = new int[] { 100, 210, 340, 600, 950, 2000, 3500, 7500 };
	// Dollar prices of the three special bundles (gift1, gift2, gift3).
	public static float[] giftprices = new float[] { 0.99f, 2.99f, 9.99f };
}
