/*
 * Holds the game's shared settings as public static fields: preference save keys, resource paths,
 * pool names, balance tables and enums of numeric ids, plus static helpers that turn saved counts
 * into damage. initDroneBulletDamage reads each drone group's owned counts per grade and stores
 * one multiplier per group, and getBulletDamage later combines that stored value with the selected
 * ship's saved level to scale a weapon's power. The stored multipliers change only when
 * initDroneBulletDamage runs again, so it has to follow any change to owned drone counts before
 * damage is read. No field is readonly, so a runtime reassignment is seen by every reader.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Header : MonoBehaviour
{
   
    public static string GAME_DATA_INITIALIZED = "GAME_DATA_INITIALIZED";

    //////////////////////////////
    // PREFERENCE SAVED DATA KEY
    //////////////////////////////
    public static string BGM_VOLUME = "BGM_VOLUME";
    public static string FX_VOLUME = "FX_VOLUME";
    public static string PLAYER_EXP = "PLAYER_EXP";
    /// <summary>
    /// Has no initializer, so it starts at 0 until assigned; getBulletDamage reads the saved
    /// per-ship level through PLAYER_SHIP_LEVEL_KEY, not through this field.
    /// </summary>
    public static int PLAYER_SHIP_LEVEL;
    public static int PLAYER_SHIP_LEVEL_START = 1;
    /// <summary>
    /// Used as a prefix: getBulletDamage appends the selected ship's saved number, so ship 2's
    /// level is stored under "PLAYER_SHIP_LEVEL2".
    /// </summary>
    public static string PLAYER_SHIP_LEVEL_KEY = "PLAYER_SHIP_LEVEL";
    public static string PLAYER_SHIP_EXP = "PLAYER_SHIP_EXP";
    public static string GOLD_AMOUNT = "GOLD_AMOUNT";
    public static string ENERSTONE_AMOUNT = "ENERSTONE_AMOUNT";
    public static string SELECTED_SHIP = "SELECTED_SHIP";
    /// <summary>
    /// Holds "INITIALIZED", a different string from GAME_DATA_INITIALIZED, so the two name separate
    /// save keys.
    /// </summary>
    public static string GAMA_DATA_INITIALIZED = "INITIALIZED";
    public static string DRONE_LIST = "DRONE_LIST";
    public static string CUR_STAGE_EARNED_EXP = "CUR_STAGE_EARNED_EXP";
    public static string NORMAL_MODE_HIGH_SCORE = "NORMAL_MODE_HIGH_SCORE";
    public static string HARD_MODE_HIGH_SCORE = "HARD_MODE_HIGH_SCORE";
    public static string BOSS_MODE_HIGH_SCORE = "BOSS_MODE_HIGH_SCORE";
    public static string LAST_DRONE_NUM = "LAST_DRONE_NUM";
    public static string GAME_MODE = "GAME_MODE";

    /// <summary>
    /// Menu panels in menuUIPanel / menuCheckBox order; GameMode is the value saved under GAME_MODE.
    /// </summary>
    public enum MenuPanel { MenuBase, Drone, Shop, Config }
    public enum GameMode { Normal = 0, Boss = 1 }
    
    //////////////////////////////
    // RESOURCE_PATH
    //////////////////////////////
    
    public static string RESOURCE_PATH_PLAYER = "Prefabs/Player/PlayerList";
    /// <summary>
    /// Static initializers run in textual order, so this concatenation needs RESOURCE_PATH_PLAYER
    /// declared above it; it is computed once, ends in "Player_Ship_" and needs a ship suffix
    /// appended before use.
    /// </summary>
    public static string RESOURCE_PATH_PLAYER_SHIP = RESOURCE_PATH_PLAYER + "/Player_Ship_";
    public static string RESOURCE_PATH_DRONE = "Prefabs/Player/Drone";
    /// <summary>
    /// Spells out RESOURCE_PATH_DRONE + "/" + DRONE_NAME_PREFIX as a separate literal, so editing
    /// either of those fields leaves this one unchanged.
    /// </summary>
    public static string RESOURCE_PATH_DRONE_NAME = "Prefabs/Player/Drone/Drone_";
    public static string DRONE_NAME_PREFIX = "Drone_";
    public static string RESOURCE_PATH_ENEMY_DUMMY = "Prefabs/EnemyModel/Enemy_dummy_Squad";
    public static string HIGH_SCORE_KEY = "HIGH_SCORE";

    /////////////////////////////
    // POOL 
    /////////////////////////////
    public static string POOL_BULLET = "BULLET_POOL";
    public static string POOL_CLOUD = "CLOUD_POOL";
    public static string POOL_EXPLOSION = "EXPLOSION_POOL";
    public static string POOL_ENEMY = "ENEMY_POOL";
    public static string POOL_ITEM = "ITEM_POOL";
    public static string POOL_PARTICLE = "PARTICLE_POOL";
    public static string POOL_MUZZLE = "MUZZLE_POOL";
    public static string POOL_HAZARD = "HAZARD_POOL";
    public static string POOL_DRONE = "DRONE_POOL";

    /////////////////////////
    // ETC
    ///////////////////////// 
    public static float DELAY_HIT_FLASH = 0.2f;
    /// <summary>
    /// Opposite corners of a 30 by 48 rectangle whose midpoint, (0, 4), equals OVERLAP_BOX_POINT
    /// below.
    /// </summary>
    public static Vector2 OVERLAP_AREA_START_POS = new Vector2(-15f, 28f);
    public static Vector2 OVERLAP_AREA_END_POS = new Vector2(15f, -20f );

    public static Vector2 OVERLAP_BOX_POINT = new Vector2(0f, 4f);
    /// <summary>
    /// Two units wider and four taller than the corner rectangle above, so read as a centre and
    /// full size the box spans x -16 to 16 and y -22 to 30, one unit past each side and two past
    /// the top and bottom.
    /// </summary>
    public static Vector2 OVERLAP_BOX_SIZE = new Vector2(32f,52f);

    public static float SCAN_MIN_DEPTH = 0f;
    public static float SCAN_MAX_DEPTH = 40f;

    public static int TARGET_LAYER = 17;
    /// <summary>
    /// Computed once as 1 &lt;&lt; 17 = 131072, a mask with only bit 17 set; declared below
    /// TARGET_LAYER it would see 0 and yield 1, and later changes to TARGET_LAYER do not update it.
    /// </summary>
    public static int LAYER_MASK = 1 << TARGET_LAYER;

    public static float DRONE_GRADE_POWER_B = 0.1f;
    public static float DRONE_GRADE_POWER_A = 0.15f;
    public static float DRONE_GRADE_POWER_S = 0.2f;
    public static float DRONE_GRADE_POWER_SS = 0.3f;
    public static float DRONE_GRADE_POWER_SSS = 0.5f;

    public static int START_GOLD_AMOUNT = 1000;
    public static int START_ENERSTONE_AMOUNT = 200;
    public static int START_ENERGY_AMOUNT = 10;
    public static int START_ENERGY_BOSS_AMOUNT = 5;

    public static int BOSS_LAUNCH_PERIOD = 30;
    public static int BOSS_LAUNCH_PERIOD_STANBY = 5;

    /// <summary>
    /// Ten prices doubling from 100 to 51200; getPlayerShipLevelUpGold picks an entry by level /
    /// 10, so each entry covers ten levels.
    /// </summary>
    public static int[] PLAYER_SHIP_UPGRADE_PRICE = {100, 200, 400, 800, 1600, 3200, 6400, 12800, 25600, 51200};
    /// <summary>
    /// Percent per ship level: getBulletDamage turns level L into a multiplier of 1 + 0.03 * L, so
    /// level 10 gives 1.3.
    /// </summary>
    public static int PLAYER_SHIP_UPGRADE_DAMAGE = 3;

    public static string ENERGY_AMOUNT = "ENERGY_AMOUNT";
    public static string ENERGY_RECOVER_TIME_SAVED_KEY = "ENERGY_RECOVERY_TIME_SAVED";
    public static int ENERGY_RECOVER_TIME_PERIOD = 600; // 10min
    public static int ENERGY_RECOVERED_MAX = 5;

    public static string ENERGY_BOSS_AMOUNT = "ENERGY_BOSS_AMOUNT";
    public static string ENERGY_BOSS_RECOVER_TIME_SAVED_KEY = "ENERGY_BOSS_RECOVERY_TIME_SAVED";
    public static int ENERGY_BOSS_RECOVER_TIME_PERIOD = 1800; // 30min
    public static int ENERGY_BOSS_RECOVERED_MAX = 5;

    public static float WAVE_MODIFIER_ENEMY_HEALTH = 1.2f;
    public static float WAVE_MODIFIER_ENEMY_HEALTH_BOSS = 2.0f;
    public static float WAVE_MODIFIER_ENEMY_BULLET_NUM = 2.0f;
    public static float WAVE_MODIFIER_ENEMY_FIRE_SPEED = 1.2f;

    public static float SHOP_PRICE_GOLD_1 = 0.99f;
    public static float SHOP_PRICE_GOLD_2 = 1.99f;
    public static float SHOP_PRICE_GOLD_3 = 4.99f;
    public static float SHOP_PRICE_GOLD_4 = 9.45f;

    public static float SHOP_PRICE_ENERSTONE_1 = 0.99f;
    public static float SHOP_PRICE_ENERSTONE_2 = 1.99f;
    public static float SHOP_PRICE_ENERSTONE_3 = 4.99f;
    public static float SHOP_PRICE_ENERSTONE_4 = 9.45f;

    public static float SHOP_PRICE_ENERGY_1 = 0.99f;
    public static float SHOP_PRICE_ENERGY_2 = 1.99f;
    public static float SHOP_PRICE_ENERGY_3 = 4.99f;
    public static float SHOP_PRICE_ENERGY_4 = 9.45f;

    public static int SHOP_PRICE_DRONE_GOLD = 5000;
    public static int SHOP_PRICE_DRONE_ENERSTONE = 50;

    /// <summary>
    /// Begins with a space, so appending it to a number string such as "0.99" yields "0.99 USD".
    /// </summary>
    public static string SHOP_PRICE_CURRENCY = " USD";

    /// <summary>
    /// Amount, bonus and shop price fields share only the tier suffix 1 to 4; nothing in this class
    /// pairs them otherwise.
    /// </summary>
    public static int PURCHASED_GOLD_AMOUNT_1 = 100000;
    public static int PURCHASED_GOLD_AMOUNT_2 = 200000;
    public static int PURCHASED_GOLD_AMOUNT_3 = 500000;
    public static int PURCHASED_GOLD_AMOUNT_4 = 1000000;

    public static int PURCHASED_GOLD_BONUS_1 = 0;
    public static int PURCHASED_GOLD_BONUS_2 = 10000;
    public static int PURCHASED_GOLD_BONUS_3 = 50000;
    public static int PURCHASED_GOLD_BONUS_4 = 200000;

    public static int PURCHASED_ENERSTONE_AMOUNT_1 = 100;
    public static int PURCHASED_ENERSTONE_AMOUNT_2 = 200;
    public static int PURCHASED_ENERSTONE_AMOUNT_3 = 500;
    public static int PURCHASED_ENERSTONE_AMOUNT_4 = 1000;

    public static int PURCHASED_ENERSTONE_BONUS_1 = 0;
    public static int PURCHASED_ENERSTONE_BONUS_2 = 10;
    public static int PURCHASED_ENERSTONE_BONUS_3 = 50;
    public static int PURCHASED_ENERSTONE_BONUS_4 = 200;

    public static int PURCHASED_ENERGY_AMOUNT_1 = 10;
    public static int PURCHASED_ENERGY_AMOUNT_2 = 20;
    public static int PURCHASED_ENERGY_AMOUNT_3 = 50;
    public static int PURCHASED_ENERGY_AMOUNT_4 = 100;

    public static int PURCHASED_ENERGY_BONUS_1 = 0;
    public static int PURCHASED_ENERGY_BONUS_2 = 5;
    public static int PURCHASED_ENERGY_BONUS_3 = 20;
    public static int PURCHASED_ENERGY_BONUS_4 = 60;

    /// <summary>
    /// The GOLD bands below tile this 1 to 100 range with no gaps or overlaps.
    /// </summary>
    public static int DRONE_GRADE_RAND_MIN = 1;
    public static int DRONE_GRADE_RAND_MAX = 100;

    /// <summary>
    /// With a roll spread evenly over 1 to 100, these bands give grades 1 to 5 chances of 39, 30,
    /// 21, 8 and 2 percent.
    /// </summary>
    public static int DRONE_GRADE_1_GOLD_MIN = 1;
    public static int DRONE_GRADE_1_GOLD_MAX = 39;
    public static int DRONE_GRADE_2_GOLD_MIN = 40;
    public static int DRONE_GRADE_2_GOLD_MAX = 69;
    public static int DRONE_GRADE_3_GOLD_MIN = 70;
    public static int DRONE_GRADE_3_GOLD_MAX = 90;
    public static int DRONE_GRADE_4_GOLD_MIN = 91;
    public static int DRONE_GRADE_4_GOLD_MAX = 98;
    public static int DRONE_GRADE_5_GOLD_MIN = 99;
    public static int DRONE_GRADE_5_GOLD_MAX = 100;

    /// <summary>
    /// Grade 1's band is 0 to 0, below DRONE_GRADE_RAND_MIN, so a roll from 1 to 100 lands in
    /// grades 2 to 5 with chances of 45, 25, 20 and 10 percent.
    /// </summary>
    public static int DRONE_GRADE_1_ENERSTONE_MIN = 0;
    public static int DRONE_GRADE_1_ENERSTONE_MAX = 0;
    public static int DRONE_GRADE_2_ENERSTONE_MIN = 1;
    public static int DRONE_GRADE_2_ENERSTONE_MAX = 45;
    public static int DRONE_GRADE_3_ENERSTONE_MIN = 46;
    public static int DRONE_GRADE_3_ENERSTONE_MAX = 70;
    public static int DRONE_GRADE_4_ENERSTONE_MIN = 71;
    public static int DRONE_GRADE_4_ENERSTONE_MAX = 90;
    public static int DRONE_GRADE_5_ENERSTONE_MIN = 91;
    public static int DRONE_GRADE_5_ENERSTONE_MAX = 100;

    public static float SCAN_TARGET_RANGE = 40f;

    /// <summary>
    /// One multiplier per grade, indexed as grade - 1 by getDroneOwnDamage; raising DRONE_GRADE_MAX
    /// above the array length would make that loop throw IndexOutOfRangeException.
    /// </summary>
    public static float [] DRONE_GRADE_DAMAGE_VAL = {0.01f, 0.03f, 0.1f, 0.25f, 0.75f};

    public static int DRONE_GRADE_MAX = 5;
    public static int DRONE_TYPE_NUM = 50;

    public static string DRONE_OWN_NUM_KEY = "DRONE_OWN_NUM_";

    public static string DRONE_USABLE_KEY = "DRONE_USABLE_NUM_";

    public static string DRONE_SET_KEY = "DRONE_SET_NUM_";

    public static Vector3 DRONE_MENU_POSITION_0 = new Vector3(-4.5f, 0f, 0f);
    public static Vector3 DRONE_MENU_POSITION_1 = new Vector3(4.5f, 0f, 0f);

    /// <summary>
    /// initDroneBulletDamage appends "D01" to "D10", giving keys such as "DRONE_BULLET_DAMAGE_D01",
    /// and getBulletDamage appends the weapon group name it is given.
    /// </summary>
    public static string DRONE_BULLET_DAMAGE_KEY = "DRONE_BULLET_DAMAGE_";

    public static string PLAYER_BULLET_DAMAGE_KEY = "PLAYER_BULLET_DAMAGE";

    /// <summary>
    /// As a group name in getBulletDamage this gets no drone bonus, since only names starting with
    /// "D" read one.
    /// </summary>
    public static string FIRED_BY_PLAYER = "P01";

    public static string UBH_PATTERN_CIRCLE_SHOT = "CircleShot_Custom";
    public static string UBH_PATTERN_HOMING_SHOT_CUSTOM = "HomingShot_Custom";
    public static string UBH_PATTERN_LINEAR_ACCEL_AIMING_SHOT_CUSTOM = "LinearAccelAimingShot_Custom";
    public static string UBH_PATTERN_LINEAR_SHOT_CUSTOM = "LinearShot_Custom";
    public static string UBH_PATTERN_NWAY_AIMING_SHOT_CUSTOM = "nWayAimingShot_Custom";
    public static string UBH_PATTERN_NWAY_SHOT_CUSTOM = "nWayShot_Custom";
    public static string UBH_PATTERN_PAINT_LOCKON_SHOT_CUSTOM = "PaintLockOnShot_Custom";
    public static string UBH_PATTERN_PAINT_SHOT_CUSTOM = "PaintShot_Custom";
    public static string UBH_PATTERN_RANDOM_AIMING_SHOT_CUSTOM = "RandomAimingShot_Custom";
    public static string UBH_PATTERN_RANDOM_SHOT_CUSTOM = "RandomShot_Custom";
    public static string UBH_PATTERN_RANDOM_SPIRAL_MULTI_SHOT_CUSTOM = "RandomSpiralMultiShot_Custom";
    public static string UBH_PATTERN_RANDOM_SPIRAL_SHOT_CUSTOM = "RandomSpiralShot_Custom";
    public static string UBH_PATTERN_SINWAVEBULLET_NWAY_AIMING_SHOT_CUSTOM = "SinWaveBulletnWayAimingShot_Custom";
    public static string UBH_PATTERN_SINWAVEBULLET_SHOT_CUSTOM = "SinWaveBulletShot_Custom";
    public static string UBH_PATTERN_SPIRAL_MULTI_SHOT_CUSTOM = "SpiralMultiShot_Custom";
    public static string UBH_PATTERN_SPIRAL_NWAY_SHOT_CUSTOM = "SpiralNWayShot_Custom";
    public static string UBH_PATTERN_SPIRAL_SHOT_CUSTOM = "SpiralShot_Custom";
    public static string UBH_PATTERN_SPREAD_NWAY_LOCKON_SHOT_CUSTOM = "SpreadNWayLockOnShot_Custom";
    public static string UBH_PATTERN_WAVING_NWAY_LOCKON_SHOT_CUSTOM = "WavingNWayLockOnShot_Custom";
    public static string UBH_PATTERN_WAVING_NWAY_SHOT_CUSTOM = "WavingNWayShot_Custom";

    /// <summary>
    /// Each id enum below occupies its own consecutive block of values starting at a multiple of
    /// 1000, so no two enums here share a value and an int id alone tells which enum it belongs to.
    /// </summary>
    public enum EnemySizeType
    {
         ENEMY_LITE = 101000 ,
         ENEMY_BASIC = 101001 ,
         ENEMY_MID = 101002,
         ENEMY_HEAVY = 101003,
         ENEMY_BOSS_SUB = 101004 , 
         ENEMY_BOSS_LITE = 101005,
         ENEMY_BOSS_MID = 101006,
         ENEMY_BOSS_HEAVY = 101007,
         ENEMY_BOSS_HUGE = 101008,
         ENEMY_ITEM_LITE = 101009,
         ENEMY_ITEM_MID = 101010,
         ENEMY_ITEM_HEAVY = 101011,
    }

    public enum EnemyHealthGrade
    {
        ENEMY_HP_GRADE_1 = 102000,
        ENEMY_HP_GRADE_2 = 102001,
        ENEMY_HP_GRADE_3 = 102002,
        ENEMY_HP_GRADE_4 = 102003,
        ENEMY_HP_GRADE_5 = 102004,
        ENEMY_HP_GRADE_6 = 102005,
        ENEMY_HP_GRADE_7 = 102006,
        ENEMY_HP_GRADE_8 = 102007,
        ENEMY_HP_GRADE_9 = 102008,
        ENEMY_HP_GRADE_10 = 102009,
    }

    public enum EnemyBossHealthGrade
    {
        ENEMY_BOSS_HP_GRADE_1 = 103000,
        ENEMY_BOSS_HP_GRADE_2 = 103001,
        ENEMY_BOSS_HP_GRADE_3 = 103002,
        ENEMY_BOSS_HP_GRADE_4 = 103003,
        ENEMY_BOSS_HP_GRADE_5 = 103004,
    }

    public enum HazardHealthGrade
    {
        HAZARD_HP_GRADE_1 = 104000,
        HAZARD_HP_GRADE_2 = 104001,
        HAZARD_HP_GRADE_3 = 104002,
        HAZARD_HP_GRADE_4 = 104003,
        HAZARD_HP_GRADE_5 = 104004,
    }

    /// <summary>
    /// Paired with the EnemyHealthGrade members only by the grade number in the name; nothing here
    /// converts an id into its value. Values rise by 10 up to grade 8, then jump to 100 and 200.
    /// </summary>
    public static float ENEMY_HP_GRADE_1_VALUE = 10.0f;
    public static float ENEMY_HP_GRADE_2_VALUE = 20.0f;
    public static float ENEMY_HP_GRADE_3_VALUE = 30.0f;
    public static float ENEMY_HP_GRADE_4_VALUE = 40.0f;
    public static float ENEMY_HP_GRADE_5_VALUE = 50.0f;
    public static float ENEMY_HP_GRADE_6_VALUE = 60.0f;
    public static float ENEMY_HP_GRADE_7_VALUE = 70.0f;
    public static float ENEMY_HP_GRADE_8_VALUE = 80.0f;
    public static float ENEMY_HP_GRADE_9_VALUE = 100.0f;
    public static float ENEMY_HP_GRADE_10_VALUE = 200.0f;
    public static float ENEMY_BOSS_HP_GRADE_1_VALUE = 1000.0f;
    public static float ENEMY_BOSS_HP_GRADE_2_VALUE = 1500.0f;
    public static float ENEMY_BOSS_HP_GRADE_3_VALUE = 2000.0f;
    public static float ENEMY_BOSS_HP_GRADE_4_VALUE = 3000.0f;
    public static float ENEMY_BOSS_HP_GRADE_5_VALUE = 5000.0f;
    public static float HAZARD_HP_GRADE_1_VALUE = 100.0f;
    public static float HAZARD_HP_GRADE_2_VALUE = 200.0f;
    public static float HAZARD_HP_GRADE_3_VALUE = 300.0f;
    public static float HAZARD_HP_GRADE_4_VALUE = 500.0f;
    public static float HAZARD_HP_GRADE_5_VALUE = 1000.0f;


    /// <summary>
    /// Beam grades continue in the same enum right after the ten bullet grades, so beam grade n
    /// sits exactly 10 above bullet grade n.
    /// </summary>
    public enum PlayerBulletDamageGrade
    {
        PLAYER_BULLET_GRADE_1 = 201000,
        PLAYER_BULLET_GRADE_2 = 201001,
        PLAYER_BULLET_GRADE_3 = 201002,
        PLAYER_BULLET_GRADE_4 = 201003,
        PLAYER_BULLET_GRADE_5 = 201004,
        PLAYER_BULLET_GRADE_6 = 201005,
        PLAYER_BULLET_GRADE_7 = 201006,
        PLAYER_BULLET_GRADE_8 = 201007,
        PLAYER_BULLET_GRADE_9 = 201008,
        PLAYER_BULLET_GRADE_10 = 201009,
        PLAYER_BEAM_GRADE_1 = 201010,
        PLAYER_BEAM_GRADE_2 = 201011,
        PLAYER_BEAM_GRADE_3 = 201012,
        PLAYER_BEAM_GRADE_4 = 201013,
        PLAYER_BEAM_GRADE_5 = 201014,
        PLAYER_BEAM_GRADE_6 = 201015,
        PLAYER_BEAM_GRADE_7 = 201016,
        PLAYER_BEAM_GRADE_8 = 201017,
        PLAYER_BEAM_GRADE_9 = 201018,
        PLAYER_BEAM_GRADE_10 = 201019,
    }

    public enum PlayerSuperWeaponDamageGrade
    {
        PLAYER_SP_GRADE_1 = 203000,
        PLAYER_SP_GRADE_2 = 203001,
        PLAYER_SP_GRADE_3 = 203002,
        PLAYER_SP_GRADE_4 = 203003,
        PLAYER_SP_GRADE_5 = 203004,
        PLAYER_SP_GRADE_6 = 203005,
        PLAYER_SP_GRADE_7 = 203006,
        PLAYER_SP_GRADE_8 = 203007,
        PLAYER_SP_GRADE_9 = 203008,
        PLAYER_SP_GRADE_10 = 203009,
    }

    /// <summary>
    /// Beam values step by 0.5 from 1.0 to 5.5, one per beam grade, matched by name only.
    /// </summary>
    public static float PLAYER_BEAM_GRADE_1_VALUE = 1.0f;
    public static float PLAYER_BEAM_GRADE_2_VALUE = 1.5f;
    public static float PLAYER_BEAM_GRADE_3_VALUE = 2.0f;
    public static float PLAYER_BEAM_GRADE_4_VALUE = 2.5f;
    public static float PLAYER_BEAM_GRADE_5_VALUE = 3.0f;
    public static float PLAYER_BEAM_GRADE_6_VALUE = 3.5f;
    public static float PLAYER_BEAM_GRADE_7_VALUE = 4.0f;
    public static float PLAYER_BEAM_GRADE_8_VALUE = 4.5f;
    public static float PLAYER_BEAM_GRADE_9_VALUE = 5.0f;
    public static float PLAYER_BEAM_GRADE_10_VALUE = 5.5f;
    public static int PLAYER_SP_GRADE_1_VALUE = 100;
    public static int PLAYER_SP_GRADE_2_VALUE = 120;
    public static int PLAYER_SP_GRADE_3_VALUE = 150;
    public static int PLAYER_SP_GRADE_4_VALUE = 180;
    public static int PLAYER_SP_GRADE_5_VALUE = 200;
    public static int PLAYER_HP_GRADE_1_VALUE = 3;
    public static int PLAYER_HP_GRADE_2_VALUE = 4;
    public static int PLAYER_HP_GRADE_3_VALUE = 5;
    public static int PLAYER_HP_GRADE_4_VALUE = 7;
    public static int PLAYER_HP_GRADE_5_VALUE = 10;
    public static int PLAYER_SHIELD_GRADE_1_VALUE = 1;
    public static int PLAYER_SHIELD_GRADE_2_VALUE = 2;
    public static int PLAYER_SHIELD_GRADE_3_VALUE = 3;
    public static int PLAYER_SHIELD_GRADE_4_VALUE = 4;
    public static int PLAYER_SHIELD_GRADE_5_VALUE = 5;

    public enum PlayerHealthGrade
    {
        PLAYER_HP_GRADE_1 = 204000,
        PLAYER_HP_GRADE_2 = 204001,
        PLAYER_HP_GRADE_3 = 204002,
        PLAYER_HP_GRADE_4 = 204003,
        PLAYER_HP_GRADE_5 = 204004,
    }
    
    public enum PlayerShieldGrade
    {
        PLAYER_SHIELD_GRADE_1 = 205000,
        PLAYER_SHIELD_GRADE_2 = 205001,
        PLAYER_SHIELD_GRADE_3 = 205002,
        PLAYER_SHIELD_GRADE_4 = 205003,
        PLAYER_SHIELD_GRADE_5 = 205004,
    }


    /// <summary>
    /// The five coin grades have COIN_AMOUNT_GRADE_n_VALUE fields below, each equal to its grade
    /// number.
    /// </summary>
    public enum ITEM_TYPE
    {
        ITEM_ATTACK_POWER = 206000,
        ITEM_ATTACK_SPEED = 206001,
        ITEM_ATTACK_SPECIAL = 206002,
        ITEM_ATTACK_MORE_SHOT = 206003,
        ITEM_RESTORE_HEALTH = 206004,
        ITEM_RESTORE_HEALTH_FULL = 206005,
        COIN_AMOUNT_GRADE_1 = 206006,
        COIN_AMOUNT_GRADE_2 = 206007,
        COIN_AMOUNT_GRADE_3 = 206008,
        COIN_AMOUNT_GRADE_4 = 206009,
        COIN_AMOUNT_GRADE_5 = 206010,
    }

    public static int COIN_AMOUNT_GRADE_1_VALUE = 1;
    public static int COIN_AMOUNT_GRADE_2_VALUE = 2;
    public static int COIN_AMOUNT_GRADE_3_VALUE = 3;
    public static int COIN_AMOUNT_GRADE_4_VALUE = 4;
    public static int COIN_AMOUNT_GRADE_5_VALUE = 5;


    public static string MSG_GAME_OVER = "Game Over!";
    public static string MSG_RESTART = "Are you want to restart?\r\nPress 'R'";

    /// <summary>
    /// Must run again after owned drone counts change, because getBulletDamage reads only the
    /// floats stored here; Save then writes the ten new values out together.
    /// </summary>
    public static void initDroneBulletDamage() {

        ObscuredPrefs.SetFloat( DRONE_BULLET_DAMAGE_KEY + "D01", getDroneOwnDamage("01") );
        ObscuredPrefs.SetFloat( DRONE_BULLET_DAMAGE_KEY + "D02", getDroneOwnDamage("02") );
        ObscuredPrefs.SetFloat( DRONE_BULLET_DAMAGE_KEY + "D03", getDroneOwnDamage("03") );
        ObscuredPrefs.SetFloat( DRONE_BULLET_DAMAGE_KEY + "D04", getDroneOwnDamage("04") );
        ObscuredPrefs.SetFloat( DRONE_BULLET_DAMAGE_KEY + "D05", getDroneOwnDamage("05") );
        ObscuredPrefs.SetFloat( DRONE_BULLET_DAMAGE_KEY + "D06", getDroneOwnDamage("06") );
        ObscuredPrefs.SetFloat( DRONE_BULLET_DAMAGE_KEY + "D07", getDroneOwnDamage("07") );
        ObscuredPrefs.SetFloat( DRONE_BULLET_DAMAGE_KEY + "D08", getDroneOwnDamage("08") );
        ObscuredPrefs.SetFloat( DRONE_BULLET_DAMAGE_KEY + "D09", getDroneOwnDamage("09") );
        ObscuredPrefs.SetFloat( DRONE_BULLET_DAMAGE_KEY + "D10", getDroneOwnDamage("10") );

        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Sums owned count times DRONE_GRADE_DAMAGE_VAL for grades 1 to DRONE_GRADE_MAX and adds 1, so
    /// two grade-1 and one grade-3 drones give 2 * 0.01 + 1 * 0.1 + 1 = 1.12, and owning none gives
    /// 1.0.
    /// </summary>
    private static float getDroneOwnDamage( string droneGroupNumber ) {
        float attackDamage = 0f;
        string key = DRONE_OWN_NUM_KEY + droneGroupNumber;
        for( int i = 0 ; i < DRONE_GRADE_MAX ; i ++ ) {
            // key + (i + 1) appends the grade digit directly, so group "01" grade 1 reads
            // "DRONE_OWN_NUM_011"; an unsaved count reads as ObscuredPrefs' default of 0.
            attackDamage += ObscuredPrefs.GetInt( key + ( i + 1 ) ) *  DRONE_GRADE_DAMAGE_VAL[i];
        }
        return attackDamage + 1.0f;
    }

    /// <summary>
    /// Returns weaponPower times the sum of the ship multiplier and the drone multiplier. Names
    /// starting with "D" add the stored drone value, which already includes getDroneOwnDamage's +1,
    /// and other names add 0. Example: ship level 5 gives 1.15, so "D01" stored as 1.12 with
    /// weaponPower 10 returns 11.5 + 11.2 = 22.7, while "P01" returns 11.5. A null name throws at
    /// StartsWith.
    /// </summary>
    public static float getBulletDamage(string weaponGroupNumber, float weaponPower) {
        float bulletDamage = 0f;
        float shipLevelBonus = 0f;
        float droneBonus = 0f;

        if( weaponGroupNumber.StartsWith( "D" ) ) {
            // If initDroneBulletDamage never stored this key, the read gives 0 and the drone term
            // drops out.
            droneBonus = ObscuredPrefs.GetFloat( DRONE_BULLET_DAMAGE_KEY + weaponGroupNumber);
        }

        int selectedShip = ObscuredPrefs.GetInt(SELECTED_SHIP);
        // Keying the level by the selected ship number gives each ship its own level; an unsaved
        // level reads as 0 and leaves the multiplier at exactly 1.
        int shipLevel = ObscuredPrefs.GetInt(PLAYER_SHIP_LEVEL_KEY + ObscuredPrefs.GetInt(SELECTED_SHIP));
        shipLevelBonus = ( ( shipLevel * PLAYER_SHIP_UPGRADE_DAMAGE ) * 0.01f + 1 ) ;

        bulletDamage = (shipLevelBonus * weaponPower) + ( weaponPower * droneBonus ) ;

        return bulletDamage;
    }

    /// <summary>
    /// Integer division groups levels in tens: 0-9 cost 100, 10-19 cost 200, up to 90-99 at 51200.
    /// A level of 100 or more, or one below -9, falls outside the ten entries and throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int getPlayerShipLevelUpGold(int level) {
        return PLAYER_SHIP_UPGRADE_PRICE[level / 10];
    }

}
