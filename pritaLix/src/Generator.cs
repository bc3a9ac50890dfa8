/*
 * Builds one randomly generated brick layer into GameEngine.smTileVector and records its metadata
 * in GameEngine.smLayersMetadata. generateLevel splits the left half of a 20x8 grid into packed
 * rectangles with doAreaDivision and shuffles them with doAreaPermutation. It then gives each area
 * a share of the difficulty budget, and occupyArea fills that area from a size-matched template or
 * cell by cell, merges cells into larger blocks, and emits tiles in pairs: as placed and mirrored
 * onto the right half. Cell weights come from a point field; at difficulty 4 this is a copy of
 * smPointFieldA with the cells under a random obstacle model zeroed, and that model's blocks are
 * appended after the tiles. Per-area results pass back through instance fields, key and bonus
 * flags carry across the areas of one call, init must run before Singleton is read, and
 * GameEngine.sm_difficulty is expected to be 1 to 4.
 */
using System;

/// <summary>
/// All scratch buffers are allocated once in the constructor and reused by every generateLevel
/// call, so calls on the same instance must not overlap.
/// </summary>
public class  Generator {
    
    /// <summary>
    /// Percentage constants are compared with Math.Abs(nextInt()) % 100, which yields 0 to 99. Most
    /// checks use &lt;=, so a threshold of p passes p + 1 of the 100 possible values.
    /// </summary>
    private const int  PERCENTAGE_100 = 100;
    
    private const int  PERCENTAGE_090 = PERCENTAGE_100 - 10;
    
    private const int  PERCENTAGE_080 = PERCENTAGE_090 - 10;
    
    private const int  PERCENTAGE_070 = PERCENTAGE_080 - 10;
    
    private const int  PERCENTAGE_060 = PERCENTAGE_070 - 10;
    
    private const int  PERCENTAGE_050 = PERCENTAGE_060 - 10;
    
    private const int  PERCENTAGE_040 = PERCENTAGE_050 - 10;
    
    private const int  PERCENTAGE_030 = PERCENTAGE_040 - 10;
    
    private const int  PERCENTAGE_020 = PERCENTAGE_030 - 10;
    
    /// <summary>
    /// Derived from PERCENTAGE_020, giving 15. PERCENTAGE_010 below is also derived from
    /// PERCENTAGE_020, giving 10, and not from PERCENTAGE_015.
    /// </summary>
    private const int  PERCENTAGE_015 = PERCENTAGE_020 - 5;
    
    private const int  PERCENTAGE_010 = PERCENTAGE_020 - 10;
    
    private const int  PERCENTAGE_000 = 0;
    
    /// <summary>
    /// Chance that a region already small enough to keep is still split further; with the &lt;=
    /// test this is 51 of 100 rolls.
    /// </summary>
    private static readonly int  PROBABILITY_OF_AREA_DIVISION = PERCENTAGE_050;
    
    /// <summary>
    /// Chance that occupyArea tries a predefined template. It is checked only below difficulty 4,
    /// and only for the area sizes that have a table.
    /// </summary>
    private static readonly int  PROBABILITY_OF_USING_TEMPLATES = PERCENTAGE_040;
    
    /// <summary>
    /// The three color thresholds are cumulative bands on a single roll in generateLevel: 0-14 sets
    /// color flip, 15-24 gives one color to the whole level, 25-44 gives one color per area, and
    /// 45-99 applies no color rule.
    /// </summary>
    private static readonly int  PROBABILITY_FOR_COLOR_FLIP = PERCENTAGE_015;
    
    private static readonly int  PROBABILITY_FOR_UNICOLOR = PROBABILITY_FOR_COLOR_FLIP + PERCENTAGE_010;
    
    private static readonly int  PROBABILITY_FOR_UNICOLOR_AREA = PROBABILITY_FOR_UNICOLOR + PERCENTAGE_020;
    

    /// <summary>
    /// Lower end of the point range that scales the merge probabilities in occupyArea; it is copied
    /// into smMinPoints on every generateLevel call.
    /// </summary>
    private const int PLAYER_PERFORMANCE_MIN = 30000 ;
    
    private const int GENERATION_AREA_OFFSET_X = 0 ;
    
    /// <summary>
    /// Rows added to every tile's grid y, so point field row 0 lands on level row 3.
    /// setPointFieldForModel subtracts the same 3 from model rows to go the other way.
    /// </summary>
    private const int GENERATION_AREA_OFFSET_Y = 3 ;
    
    /// <summary>
    /// The generation area is 20 cells wide, a value borrowed from the 20 percent constant. Only
    /// the left 10 columns are divided into areas; the right half is filled by mirroring.
    /// </summary>
    private static readonly int GENERATION_AREA_WIDTH = PERCENTAGE_020;
    
    private const int GENERATION_AREA_HEIGHT = 8 ;
    
    /// <summary>
    /// Difficulty output range for each value of GameEngine.sm_difficulty from 1 to 4. The ranges
    /// overlap: medium runs 40000-60000, while hard starts at 50000.
    /// </summary>
    public  const int EASY_LEVEL_MIN_VALUE   = 30000 ;
    public  const int EASY_LEVEL_MAX_VALUE   = 45000 ;
    public  const int MEDIUM_LEVEL_MIN_VALUE = 40000 ;
    public  const int MEDIUM_LEVEL_MAX_VALUE = 60000 ;
    public  const int HARD_LEVEL_MIN_VALUE   = 50000 ;
    public  const int HARD_LEVEL_MAX_VALUE   = 85000 ;
    public  const int EXPERT_LEVEL_MIN_VALUE = 80000 ;
    public  const int EXPERT_LEVEL_MAX_VALUE = 100000;
    
    /// <summary>
    /// Sizes smAreas. The half grid is 10x8 and every split point is even, so each stored area is
    /// at least 2x2 and at most 20 areas can arise.
    /// </summary>
    private const int MAX_NUM_OF_AREAS       = 32 ;
    private const int AREA_WIDTH_MAX         = 8  ;
    private const int AREA_HEIGHT_MAX        = 8  ;
    private const int AREA_WIDTH_MIN         = 2 ;
    private const int AREA_HEIGHT_MIN        = 2 ;
    /// <summary>
    /// Bit layout of a packed area: x in bits 24-31, y in 16-23, width in 8-15 and height in 0-7,
    /// each masked to 8 bits.
    /// </summary>
    private const int AREA_POSX_BIT          = 24 ;
    private const int AREA_POSY_BIT          = 16 ;
    private const int AREA_WIDTH_BIT         = 8  ;
    private const int AREA_HEIGHT_BIT        = 0  ;
    private const int AREA_POSX_MASK         = 255;
    private const int AREA_POSY_MASK         = 255;
    private const int AREA_WIDTH_MASK        = 255;
    private const int AREA_HEIGHT_MASK       = 255;
    
    /// <summary>
    /// smTempBlocks holds one 2x2 window in reading order: top-left, top-right, bottom-left,
    /// bottom-right.
    /// </summary>
    private const int MAX_NUM_OF_BLOCKS_IN_TRANSFORMATION_AREA = 4;
    /// <summary>
    /// Template tables share one layout. Index 0 holds the template count and the walk starts at
    /// index 1, so each template reads as tile count, minimum game difficulty, index of the next
    /// template, then that many packed Tile values. The last template links back to index 1, which
    /// makes the list a ring.
    /// </summary>
    private const int NUM_OF_TEMPLATES_OFFSET = 0;
    private const int TEMPLATE_START_OFFSET = 1;
    private const int NUM_OF_TILES_OFFSET = 0;
    private const int MIN_DIFFICULTY_OFFSET = 1;
    private const int NEXT_TEMPLATE_OFFSET = 2;
    private const int TILE_START_OFFSET = 3;
    /// <summary>
    /// R, G and B serve both as template color codes and as scheme offsets in getColor. Codes 3 to
    /// 7 name fixed colors for the two blocker kinds, unbreakables, the key and the bonus.
    /// </summary>
    private const int COLOR_R = 0;
    private const int COLOR_G = 1;
    private const int COLOR_B = 2;
    private const int NUM_OF_COLOR_PATTERNS = 3;
    /// <summary>
    /// Per-channel recoloring modes. occupyArea picks one per channel for each applied template,
    /// and getColor applies them.
    /// </summary>
    private const int COLOR_PATTERN_NORMAL = 0;
    private const int COLOR_PATTERN_FLIPFLOP = 1;
    private const int COLOR_PATTERN_RANDOM = 2;
    private static readonly int COLOR_OF_BLOCKER_2 = 3;
    private static readonly int COLOR_OF_BLOCKER_4 = COLOR_OF_BLOCKER_2 + 1;
    private static readonly int COLOR_OF_UNBREAKABLE = COLOR_OF_BLOCKER_4 + 1;
    private static readonly int COLOR_OF_KEY = COLOR_OF_UNBREAKABLE + 1;
    private static readonly int COLOR_OF_BONUS = COLOR_OF_KEY + 1;
    /// <summary>
    /// SPECIAL_SOLUTION_INDEX_PRECISION is used both as the row stride into the solution table and
    /// as the multiplier on the budget when a row is chosen.
    /// </summary>
    private const int SPECIAL_SOLUTION_NUM_OF_ROWS = 8;
    private const int SPECIAL_SOLUTION_ROW_LENGTH = 2;
    private const int SPECIAL_SOLUTION_INDEX_PRECISION = 2;
    private const int NUM_OF_COLOR_SCHEMES = 3;
    /// <summary>
    /// Model layout: slot 0 is the block count, slots 1 to 3 follow, and triples of size, x and
    /// level row start at slot 4.
    /// </summary>
    private const int MODEL_LENGTH_OFFSET = 0;
    private const int MODEL_MIN_OFFSET = 1;
    private const int MODEL_MAX_OFFSET = 2;
    private const int MODEL_CRC_OFFSET = 3;
    private const int MODEL_BLOCK_OFFSET = 4;
    private const int MODEL_SIZE_OFFSET = 0;
    private const int MODEL_XPOS_OFFSET = 1;
    private const int MODEL_YPOS_OFFSET = 2;
    private const int MODEL_SIZEOF_BLOCK_DATA = 3;
    
    /// <summary>
    /// Each row holds two thresholds for the 0-99 roll in occupyArea's cell fill. A roll at or
    /// below the first gives a type 3 tile, at or below the second a type 4, and above both a type
    /// 5. Later rows apply when the budget is large against the area's weight; for example, row 4
    /// (10, 70) applies when the budget is about twice the area total.
    /// </summary>
    private int[] SOLUTIONS_FOR_DIOPHANTINE_EQUATION = {
        100, 100,
        100, 100,
         50, 100,
         20,  90,
         10,  70,
          0,  50,
          0,  30,
          0,   0,
    };
    
    /// <summary>
    /// Per-cell weights for the 8x20 generation area, indexed [row][column]. They drive the area
    /// budgets, template scoring and merge difficulty, and a weight of 0 marks a blocked cell.
    /// </summary>
    private int[][] smPointFieldA  = {
        new int[]{1925, 1931, 1927, 1927, 1927, 1921, 1914, 1914, 1910, 1904, 1898, 1896, 1890, 1883, 1883, 1877, 1870, 1862, 1858, 1853},
        new int[]{1896, 1892, 1901, 1907, 1916, 1916, 1918, 1923, 1925, 1932, 1932, 1934, 1942, 1945, 1951, 1953, 1955, 1955, 1955, 1957},
        new int[]{1819, 1814, 1817, 1822, 1826, 1824, 1827, 1821, 1819, 1821, 1821, 1824, 1824, 1827, 1826, 1827, 1827, 1822, 1819, 1817},
        new int[]{1838, 1828, 1833, 1835, 1835, 1835, 1833, 1827, 1828, 1832, 1832, 1828, 1832, 1835, 1836, 1839, 1841, 1838, 1833, 1835},
        new int[]{1864, 1858, 1853, 1853, 1852, 1846, 1838, 1834, 1828, 1822, 1819, 1819, 1819, 1818, 1821, 1821, 1817, 1814, 1812, 1815},
        new int[]{1814, 1903, 1901, 1900, 1896, 1896, 1891, 1891, 1887, 1889, 1893, 1894, 1904, 1911, 1921, 1928, 1938, 1947, 1954, 1851},
        new int[]{1915, 1892, 1883, 1876, 1867, 1853, 1844, 1842, 1836, 1837, 1835, 1833, 1842, 1844, 1853, 1863, 1873, 1881, 1890, 1901},
        new int[]{2156, 2124, 2112, 2093, 2076, 2062, 2049, 2040, 2034, 2026, 2028, 2034, 2039, 2048, 2060, 2076, 2093, 2108, 2121, 2136},
    };
    
    /// <summary>
    /// Index 1 here is the first template's tile count, so on the first data row the values 1 and 8
    /// are that template's minimum difficulty and the index of the next template.
    /// </summary>
    private int[] smTemplates2x4  = {
        6, 4,
        
        1,  8, 564133920, 564133921, 563085314, 563085315,  
        4,  1,      15, 564133888, 564133889, 564133922, 564133923, 
        4,  1,      22, 564133920, 564133889, 564133922, 564133891, 
        4,  1,      29, 563085312, 563085345, 563085314, 563085347, 
        3,  1,      35, 1099956224, 564133922, 564133891, 
        2,  1,       1, 1099956225, 1099956227, 
    };
    
    private int[] smTemplates4x2 = {
        4, 2,
        
        1,  6, 1101004800, 1101004865, 
        2,  1,      11, 1101004864, 1101004801, 
        4,  1,      18, 563085312, 563085376, 563085345, 563085409, 
        2,  1,       1, 1101004801, 1101004865, 
    };
    
    private int[] smTemplates4x4 = {
        11, 4,
        
        1,  8, 563085312, 563085408, 563085315, 563085411,
        4,  1,      15, 563085313, 564133953, 563085346, 564133986, 
        5,  1,      23, 563085312, 563085408, 1637875745, 563085315, 563085411, 
        4,  1,      30, 1637875712, 1636827200, 1637875714, 1636827202,
        2,  1,      35, 1636827200, 1636827138, 
        2,  1,      40, 1637875712, 1637875778, 
        4,  1,      47, 1099956288, 1099956225, 1099956290, 1099956227,
        4,  1,      54, 1101004800, 1101004865, 1101004802, 1101004867,
        4,  1,      61, 1101004800, 1101004864, 1101004802, 1101004866,
        4,  1,      68, 1101004800, 564133984, 564133891, 1101004867,
        4,  1,       1, 564133888, 1101004864, 1101004803, 564133987,
    };
    
    /// <summary>
    /// Templates with a minimum of 2 or 3 are skipped unless GameEngine.sm_difficulty reaches that
    /// value.
    /// </summary>
    private int[] smTemplates6x6 = {
        26, 4,
        
        1,  8, 1637875776, 1637875714, 1637875842, 1637875780,    
        5,  1,      16, 1637875712, 1637875840, 1637875778, 1637875716, 1637875844, 
        7,  1,      26, 1099956288, 1099956225, 1099956353, 1637875778, 1099956228, 1099956356, 1099956293, 
        7,  1,      36, 1636827200, 1099956225, 1099956353, 1101004804, 1101004932, 564133893, 564134053, 
       16,  1,      55, 1101004800, 1101004864, 1101004928, 564133889, 564134049, 564133890, 564134050, 564133891, 564133955, 564134051, 564133892, 564133956, 564134052, 1101004805, 564133957, 564134053, 
       10,  1,      68, 1101004832, 1101004896, 564133921, 564134017, 1099956227, 1099956355, 563085348, 563085444, 563085349, 563085445, 
        8,  1,      79, 1101004800, 1101004864, 1637875840, 564133889, 564133890, 564133891, 1637875716, 1101004933, 
       18,  1,     100, 564133889, 564133921, 564133953, 564133985, 564134017, 564134049, 564133891, 564133923, 564133955, 564133987, 564134019, 564134051, 563085317, 563085349, 563085381, 563085413, 563085445, 563085477, 
       12,  1,     115, 564133888, 563085408, 564133921, 563085441, 564133954, 563085474, 563085315, 564133987, 563085348, 564134020, 563085381, 564134053, 
        8,  2,     126, 1110443008, 1110443072, 1637875840, 573572097, 573572098, 573572099, 1637875716, 1101004933, 
       18,  2,     147, 573572128, 573572192, 573572256, 573572129, 573572193, 573572257, 573572130, 573572194, 573572258, 573572131, 573572195, 573572259, 573572132, 573572196, 573572260, 573572133, 573572197, 573572261, 
       18,  2,     168, 564133920, 573572192, 564134048, 573572129, 564133985, 573572257, 564133922, 573572194, 564134050, 573572131, 564133987, 573572259, 564133924, 573572196, 564134052, 573572133, 564133989, 573572261, 
       12,  2,     183, 573572160, 564134048, 573572129, 564134017, 573572098, 564133986, 564133955, 573572259, 564133924, 573572228, 564133893, 573572197, 
        7,  2,     193, 1110443072, 1110443009, 1110443137, 1637875778, 1110443012, 1110443140, 1110443077,
        8,  2,     204, 1110443008, 1110443136, 1101004865, 1647313922, 1647314050, 1101004868, 1110443013, 1110443141,
       16,  2,     223, 1110443008, 1110443072, 1110443136, 573572097, 573572257, 573572098, 573572258, 573572099, 573572163, 573572259, 573572100, 573572164, 573572260, 1110443013, 573572165, 573572261, 
       10,  3,     236, 1119882272, 1119882336, 573572129, 573572225, 1119882243, 1119882371, 573572132, 573572228, 573572133, 573572229, 
        8,  3,     247, 1119882240, 1119882304, 1656753280, 583011329, 583011330, 583011331, 1656753156, 1119882373, 
        8,  3,     258, 1110443008, 1110443072, 1656753280, 573572097, 573572098, 573572099, 1656753156, 1110443141, 
       18,  3,     279, 564133889, 564133921, 564133953, 564133985, 564134017, 564134049, 564133891, 573572131, 564133955, 573572195, 564134019, 573572259, 583011333, 564133925, 583011397, 564133989, 583011461, 564134053, 
       18,  3,     300, 573572096, 573572128, 573572160, 573572192, 573572224, 573572256, 583011330, 583011362, 583011394, 583011426, 583011458, 583011490, 573572100, 573572132, 573572164, 573572196, 573572228, 573572260, 
       18,  3,     321, 583011329, 583011361, 583011393, 583011425, 583011457, 583011489, 573572099, 573572131, 573572163, 573572195, 573572227, 573572259, 583011333, 583011365, 583011397, 583011429, 583011461, 583011493, 
       18,  3,     342, 583011328, 583011392, 583011456, 583011329, 583011393, 583011457, 583011330, 583011394, 583011458, 583011331, 583011395, 583011459, 583011332, 583011396, 583011460, 583011333, 583011397, 583011461, 
       12,  3,     357, 573572096, 583011424, 573572129, 583011457, 573572162, 583011490, 583011331, 573572195, 583011364, 573572228, 583011397, 573572261, 
        7,  3,     367, 1110443072, 1110443009, 1110443137, 1656753218, 1110443012, 1110443140, 1110443077, 
       16,  3,       1, 1119882240, 1119882304, 1119882368, 583011329, 583011489, 583011330, 583011490, 583011331, 583011395, 583011491, 583011332, 583011396, 583011492, 1119882245, 583011397, 583011493, 
    };
    
    private int[] smTemplates6x2 = {
        4, 2,
        
        1,  6, 1637875712, 1637875840, 
        6,  1,      15, 563085344, 563085408, 563085472, 563085313, 563085377, 563085441, 
        3,  1,      21, 1099956288, 1099956225, 1099956353, 
        3,  1,       1, 1099956224, 1099956352, 1099956289, 
    };

    private int[] smTemplates4x6 = {
        19, 12,
        
        1,  16, 564133888, 564133984, 564133889, 564133985, 564133890, 564133986, 564133891, 564133987, 564133892, 564133988, 564133893, 564133989, 
        6,  1,      25, 1101004800, 1101004801, 1101004802, 1101004803, 1101004804, 1101004805, 
        6,  1,      34, 1101004800, 1101004801, 1101004865, 1101004804, 1101004868, 1101004805, 
        6,  1,      43, 1101004864, 1101004801, 1101004865, 1101004804, 1101004868, 1101004869, 
        6,  1,      52, 1101004864, 1101004865, 1101004866, 1101004867, 1101004868, 1101004869, 
        3,  1,      58, 1637875712, 1637875714, 1637875716, 
        3,  1,      64, 1637875776, 1637875778, 1637875780, 
       12,  2,      79, 564133888, 573572192, 573572097, 564133985, 564133890, 573572194, 573572099, 564133987, 564133892, 573572196, 573572101, 564133989, 
        6,  2,      88, 1101004800, 1101004801, 1110443010, 1110443011, 1101004804, 1101004805, 
        6,  2,      97, 1101004864, 1101004865, 1110443074, 1110443075, 1101004868, 1101004869, 
        6,  2,     106, 1101004800, 1110443009, 1110443073, 1110443012, 1110443076, 1101004805, 
        6,  2,     115, 1101004864, 1110443009, 1110443073, 1110443012, 1110443076, 1101004869, 
        3,  2,     121, 1647313920, 1637875714, 1647313924, 
        3,  2,     127, 1647313984, 1637875778, 1647313988, 
       12,  3,     142, 564133888, 583011424, 583011329, 564133985, 564133890, 583011426, 583011331, 564133987, 564133892, 583011428, 583011333, 564133989, 
        6,  3,     151, 1101004800, 1110443009, 1119882242, 1119882243, 1110443012, 1101004805, 
        6,  3,     160, 1101004864, 1110443073, 1119882306, 1119882307, 1110443076, 1101004869, 
        3,  3,     166, 1656753152, 1637875714, 1656753156, 
        3,  3,       1, 1656753216, 1637875778, 1656753220, 
    };
    
    private int[] smTemplates4x8 = {
        19, 16,
        
        1,  20, 564133888, 564133984, 564133889, 564133985, 564133890, 564133986, 564133891, 564133987, 564133892, 564133988, 564133893, 564133989, 564133894, 564133990, 564133895, 564133991, 
        8,  1,      31, 1101004800, 1101004801, 1101004802, 1101004803, 1101004804, 1101004805, 1101004806, 1101004807,
        8,  1,      42, 1101004800, 1101004801, 1101004802, 1101004866, 1101004805, 1101004869, 1101004806, 1101004807,
        8,  1,      53, 1101004864, 1101004865, 1101004802, 1101004866, 1101004805, 1101004869, 1101004870, 1101004871,
        8,  1,      64, 1101004864, 1101004865, 1101004866, 1101004867, 1101004868, 1101004869, 1101004870, 1101004871,
        4,  1,      71, 1637875712, 1637875714, 1637875716, 1637875718, 
        4,  1,      78, 1637875776, 1637875778, 1637875780, 1637875782, 
       16,  2,      97, 564133888, 573572192, 573572097, 564133985, 564133890, 573572194, 573572099, 564133987, 564133892, 573572196, 573572101, 564133989, 564133894, 573572198, 573572103, 564133991, 
        8,  2,     108, 1101004800, 1101004801, 1101004802, 1110443011, 1110443012, 1101004805, 1101004806, 1101004807, 
        8,  2,     119, 1101004864, 1101004865, 1101004866, 1110443075, 1110443076, 1101004869, 1101004870, 1101004871, 
        8,  2,     130, 1101004800, 1101004801, 1110443010, 1110443074, 1110443013, 1110443077, 1101004806, 1101004807, 
        8,  2,     141, 1101004864, 1101004865, 1110443010, 1110443074, 1110443013, 1110443077, 1101004870, 1101004871, 
        4,  2,     148, 1647313920, 1637875714, 1637875716, 1647313926, 
        4,  2,     155, 1647313984, 1637875778, 1637875780, 1647313990, 
       16,  3,     174, 564133888, 583011424, 583011329, 564133985, 564133890, 583011426, 583011331, 564133987, 564133892, 583011428, 583011333, 564133989, 564133894, 583011430, 583011335, 564133991, 
        8,  3,     185, 1101004800, 1101004801, 1110443010, 1119882243, 1119882244, 1110443013, 1101004806, 1101004807, 
        8,  3,     196, 1101004864, 1101004865, 1110443074, 1119882307, 1119882308, 1110443077, 1101004870, 1101004871, 
        4,  3,     203, 1656753152, 1637875714, 1637875716, 1656753158, 
        4,  3,       1, 1656753216, 1637875778, 1637875780, 1656753222, 
    };

    /// <summary>
    /// Scratch grid for one area, up to 8x8, indexed w * y + x with the current area's width as
    /// stride. Only the first w*h slots are meaningful.
    /// </summary>
    private Tile [] smTempArray;
    /// <summary>
    /// In the unicolor modes this is the color given to tiles, under color flip it is the shift
    /// added to mirrored type 3 tiles, and otherwise it is 0.
    /// </summary>
    private int colorParm;
    private bool colorFlip;
    private bool unicolor;
    private bool unicolorArea;
    /// <summary>
    /// Set on each generateLevel call and used only to scale the merge probabilities.
    /// </summary>
    private int smMinPoints;
    private int smMaxPoints;
    /// <summary>
    /// Count of tiles written so far across the areas of the current layer; occupyArea reads it to
    /// enforce the brick cap.
    /// </summary>
    private int totNumOfTiles;
    /// <summary>
    /// Outputs of occupyArea, reset at its start and read by generateLevel after each call.
    /// </summary>
    private int numOfTilesInArea;
    private int numOfOccupiedPositionsInArea;
    private int numOfDifficultyPointsInArea;
    /// <summary>
    /// Set once a key or bonus tile has been emitted. They persist across areas within one
    /// generateLevel call and are reset at its start.
    /// </summary>
    private bool keyBrickAdded;
    private bool bonusBrickAdded;

    /// <summary>
    /// Packed areas from doAreaDivision; only the first numOfAreas entries are valid for the
    /// current call.
    /// </summary>
    private int[] smAreas;
    private Tile [] smTempBlocks;
    /// <summary>
    /// Working copy of the point field for difficulty 4, rebuilt by setPointFieldForModel on each
    /// such call.
    /// </summary>
    private int[][] smPointFieldC;
    /// <summary>
    /// Pattern choices persist between templates. The flip-flop flags are only ever toggled, so
    /// their alternation carries on across templates and levels.
    /// </summary>
    private int smColorPatternR, smColorPatternG, smColorPatternB;
    private bool smColorFlipflopR, smColorFlipflopG, smColorFlipflopB;

    /// <summary>
    /// Obstacle models built by InitBlock; smCurrModel points at the one currently in use.
    /// </summary>
    private int [][] smModels;
    private int [] smCurrModel;
    private int smModelUnderCalculationIndex;
    private int [] smModelUnderCalculationRef;

    /// <summary>
    /// Builds the eight obstacle models. Model 0 has no blocks and is used below difficulty 4. In
    /// the others, x is written relative to the half width (GENERATION_AREA_WIDTH / 2 - 1 is column
    /// 9), and rows are level rows, which is why setPointFieldForModel subtracts 3.
    /// </summary>
    private void InitBlock()
    {
      smModels = new int[][]
      {
        new int[]{
          0,
          20000,
          MEDIUM_LEVEL_MAX_VALUE,
          0,
        },
        
        new int[]{
          4,
          PLAYER_PERFORMANCE_MIN,
          EXPERT_LEVEL_MIN_VALUE,
          0,
          2, GENERATION_AREA_WIDTH / 2 - 1, 3,
          2, GENERATION_AREA_WIDTH / 2 - 1, 5,
          2, GENERATION_AREA_WIDTH / 2 - 1, 7,
          2, GENERATION_AREA_WIDTH / 2 - 1, 9,
        },
        
        new int[]{
          8,
          MEDIUM_LEVEL_MIN_VALUE,
          90000,
          0,
          1, GENERATION_AREA_WIDTH / 2 -  8, 6,
          1, GENERATION_AREA_WIDTH / 2 -  3, 6,
          1, GENERATION_AREA_WIDTH / 2 +  2, 6,
          1, GENERATION_AREA_WIDTH / 2 +  7, 6,
          1, GENERATION_AREA_WIDTH / 2 -  8, 7,
          1, GENERATION_AREA_WIDTH / 2 -  3, 7,
          1, GENERATION_AREA_WIDTH / 2 +  2, 7,
          1, GENERATION_AREA_WIDTH / 2 +  7, 7,
        },

        new int[]{
          3,
          HARD_LEVEL_MIN_VALUE,
          110000,
          0,
          3, GENERATION_AREA_WIDTH / 2 - 3, 6,
          3, GENERATION_AREA_WIDTH / 2 - 1, 6,
          3, GENERATION_AREA_WIDTH / 2 + 1, 6,
        },
        
        new int[]{
          4,
          MEDIUM_LEVEL_MAX_VALUE,
          120000,
          0,
          2, GENERATION_AREA_WIDTH / 2 - 1, 4,
          3, GENERATION_AREA_WIDTH / 2 - 4, 6,
          3, GENERATION_AREA_WIDTH / 2 + 2, 6,
          2, GENERATION_AREA_WIDTH / 2 - 1, 9,
        },

        new int[]{
          10,
          EXPERT_LEVEL_MIN_VALUE,
          150000,
          0,
          2, GENERATION_AREA_WIDTH / 2 -  4, 4,
          2, GENERATION_AREA_WIDTH / 2 +  2, 4,
          2, GENERATION_AREA_WIDTH / 2 -  1, 5,
          1, GENERATION_AREA_WIDTH / 2 -  8, 6,
          1, GENERATION_AREA_WIDTH / 2 +  7, 6,
          2, GENERATION_AREA_WIDTH / 2 -  1, 7,
          1, GENERATION_AREA_WIDTH / 2 -  8, 7,
          1, GENERATION_AREA_WIDTH / 2 +  7, 7,
          2, GENERATION_AREA_WIDTH / 2 -  4, 9,
          2, GENERATION_AREA_WIDTH / 2 +  2, 9,
        },
        
        new int[]{
          9,
          EXPERT_LEVEL_MAX_VALUE,
          200000,
          0,
          2, GENERATION_AREA_WIDTH / 2 -  5, 4,
          2, GENERATION_AREA_WIDTH / 2 +  3, 4,
          2, GENERATION_AREA_WIDTH / 2 -  3, 5,
          2, GENERATION_AREA_WIDTH / 2 +  1, 5,
          3, GENERATION_AREA_WIDTH / 2 -  1, 6,
          2, GENERATION_AREA_WIDTH / 2 -  3, 8,
          2, GENERATION_AREA_WIDTH / 2 +  1, 8,
          2, GENERATION_AREA_WIDTH / 2 -  5, 9,
          2, GENERATION_AREA_WIDTH / 2 +  3, 9,
        },
        
        new int[]{
          6,
          150000,
          300000,
          0,
          2, GENERATION_AREA_WIDTH / 2 -  8, 9,
          2, GENERATION_AREA_WIDTH / 2 -  6, 9,
          2, GENERATION_AREA_WIDTH / 2 -  2, 9,
          2, GENERATION_AREA_WIDTH / 2     , 9,
          2, GENERATION_AREA_WIDTH / 2 +  4, 9,
          2, GENERATION_AREA_WIDTH / 2 +  6, 9,
        },
      };
    }

    /// <summary>
    /// Allocates every buffer once. Each init call creates a fresh instance, discarding the earlier
    /// one together with its flip-flop color state.
    /// </summary>
    private Generator()
    {
      InitBlock();
      // Sized at 8x8 so the largest allowed area fits without reallocation.
      smTempArray      = new Tile[AREA_WIDTH_MAX * AREA_HEIGHT_MAX];
      smCurrModel      = smModels[0];
      smAreas          = new int[MAX_NUM_OF_AREAS];
      smTempBlocks     = new Tile[MAX_NUM_OF_BLOCKS_IN_TRANSFORMATION_AREA];
      // Rows of smPointFieldC are allocated here and overwritten on each difficulty 4 level.
      smPointFieldC    = new int[GENERATION_AREA_HEIGHT][];
      
      for(int y = 0; y < GENERATION_AREA_HEIGHT; y++)
      {
        smPointFieldC[y] = new int[GENERATION_AREA_WIDTH];
      }
    }
    
    private static Generator smSingleton;
    /// <summary>
    /// Must run before Singleton is read; until then Singleton returns null.
    /// </summary>
    public static void init()
    {
      smSingleton      = new Generator();
    }

    public static Generator Singleton
    {
      get { return smSingleton; }
    }

    /// <summary>
    /// Maps GameEngine.smPlayerRating into the difficulty range of the current tier. The rating's
    /// position between the tier's two Tuner.PLAYER_RATING_LIMITS bounds is scaled linearly onto
    /// the tier's min-max range and then clamped. Example: on tier 2, with the rating halfway
    /// between the limits, f = 0.5 and the result is 40000 + 0.5 * 20000 = 50000.
    /// </summary>
    public virtual int Difficulty
    {
      get
      {
        float f = 0.0f;

        int playerRatingLowerLimit = 0;
        int playerRatingUpperLimit = 0;
        int playerRatingMin = 0;
        int playerRatingMax = PERCENTAGE_100;

        // For a value outside 1-4, every limit stays 0 and the result clamps to 0.
        switch(GameEngine.sm_difficulty)
        {
          case 1:
            playerRatingLowerLimit   = EASY_LEVEL_MIN_VALUE;
            playerRatingUpperLimit   = EASY_LEVEL_MAX_VALUE;
            playerRatingMin          = 0;
            playerRatingMax          = Tuner.PLAYER_RATING_LIMITS[0];
            break;

          case 2:
            playerRatingLowerLimit   = MEDIUM_LEVEL_MIN_VALUE;
            playerRatingUpperLimit   = MEDIUM_LEVEL_MAX_VALUE;
            playerRatingMin          = Tuner.PLAYER_RATING_LIMITS[0];
            playerRatingMax          = Tuner.PLAYER_RATING_LIMITS[1];
            break;

          case 3:
            playerRatingLowerLimit   = HARD_LEVEL_MIN_VALUE;
            playerRatingUpperLimit   = HARD_LEVEL_MAX_VALUE;
            playerRatingMin          = Tuner.PLAYER_RATING_LIMITS[1];
            playerRatingMax          = Tuner.PLAYER_RATING_LIMITS[2];
            break;

          case 4:
            playerRatingLowerLimit   = EXPERT_LEVEL_MIN_VALUE;
            playerRatingUpperLimit   = EXPERT_LEVEL_MAX_VALUE;
            playerRatingMin          = Tuner.PLAYER_RATING_LIMITS[2];
            playerRatingMax          = Tuner.PLAYER_RATING_LIMITS[3];
            break;
        }

        // Float math keeps the fractional position; integer division would truncate it to 0 or 1.
        f  = (1.0f * (GameEngine.smPlayerRating - playerRatingMin)) / (playerRatingMax - playerRatingMin);
        int ret = (int) ((f * (playerRatingUpperLimit - playerRatingLowerLimit) + playerRatingLowerLimit));
        // Ratings outside the tier's bounds are clamped, so the result lies within the tier's
        // range.
        ret = Math.Max(playerRatingLowerLimit, Math.Min(playerRatingUpperLimit, ret));
        return ret;
        
      }
    }

    /// <summary>
    /// Generates one layer into GameEngine.smTileVector starting at a_offset and writes its
    /// metadata to row a_index. It returns the number of entries written, tiles plus model blocks.
    /// a_difficulty is the point budget, and a_bonusBrick asks for a bonus tile in addition to the
    /// key.
    /// </summary>
    public virtual int generateLevel(int a_difficulty, int a_index, int a_offset, bool a_bonusBrick)
    {
      int [][] pointField = null;
      
      // Both flags start fresh for each layer and are then shared by all the occupyArea calls
      // below.
      keyBrickAdded = false;
      bonusBrickAdded = false;
      
      // Divides only the left half, columns 0-9 of the 20x8 area, clipped at column 10; the right
      // half later mirrors it.
      int numOfAreas = doAreaDivision(0, GENERATION_AREA_OFFSET_X, 0,
          GENERATION_AREA_WIDTH / 2, GENERATION_AREA_HEIGHT, GENERATION_AREA_WIDTH / 2);
      
      // Shuffling varies the order in which areas consume the budget, and which areas come last
      // for the key and bonus.
      doAreaPermutation(numOfAreas);
      
      int numOfBlockers      = 0;
      int modelUnderTest     = -1;
      
      // Difficulty 4 picks a random obstacle model and zeroes its cells in smPointFieldC. Other
      // levels use model 0, which has no blocks, together with the fixed field.
      if(GameEngine.sm_difficulty == 4)
      {
        modelUnderTest         = Math.Abs(GameEngine.smRand.nextInt()) % smModels.Length;
        smCurrModel          = smModels[modelUnderTest];
        pointField             = smPointFieldC;
        setPointFieldForModel(pointField, smCurrModel);
      }
      else
      {
        smCurrModel          = smModels[0];
        pointField             = smPointFieldA;
      }
      
      smMinPoints    = PLAYER_PERFORMANCE_MIN;
      // Twice the field total, used only as the top of the range that scales the merge
      // probabilities.
      smMaxPoints    = 4 * sumOfPoints(pointField) / 2;
      colorParm        = 0;
      colorFlip        = false;
      unicolor         = false;
      unicolorArea     = false;
      
      // One roll selects at most one color mode from the cumulative bands; for example, a roll of
      // 20 sets unicolor.
      int colorAction = Math.Abs(GameEngine.smRand.nextInt()) % PERCENTAGE_100;
      
      if(colorAction < PROBABILITY_FOR_COLOR_FLIP)
      {
        colorFlip    = true;
        // With color flip, occupyArea shifts the colors of mirrored type 3 tiles by 1.
        colorParm    = 1;
      }
      else if(colorAction < PROBABILITY_FOR_UNICOLOR)
      {
        unicolor     = true;
        colorParm    = Math.Abs(GameEngine.smRand.nextInt()) % NUM_OF_COLOR_SCHEMES;
      }
      else if(colorAction < PROBABILITY_FOR_UNICOLOR_AREA)
      {
        unicolorArea = true;
      }
      
      int numOfTotBlocks = 0;
      int numOfFreePositionsInLevel = 0;
      // The difficulty algorithm is weighted by area size.
      // Small areas should have the same difficulty per square as large areas.
      int numOfSquares = GENERATION_AREA_WIDTH * GENERATION_AREA_HEIGHT / 2;
      // The 80 squares are the left half. Example: a_difficulty 40000 gives 500 per square, so a
      // 4x4 area gets a minPoint of 8000.
      int difficultyPerSquare = a_difficulty / numOfSquares;
      int difficultyBudget = a_difficulty;
      
      totNumOfTiles = 0;
      
      // Areas are visited in shuffled order. After each one, the remaining budget is spread over
      // the remaining squares.
      for(int i = 0; i < numOfAreas; i++)
      {
        int x        = getAreaWidth(smAreas[i]);
        int y        = getAreaHeight(smAreas[i]);
        int minPoint = Math.Max(0, x * y * difficultyPerSquare);
        // maxPoint is 10 percent above minPoint plus 1, so it always exceeds minPoint and the
        // modulo in occupyArea never divides by zero. Example: minPoint 8000 gives maxPoint 8801,
        // so the area's budget is drawn from 8000 to 8800.
        int maxPoint = minPoint + PERCENTAGE_010 * minPoint / PERCENTAGE_100 + 1;
        
        // MAX_NUMBER_OF_BRICKS_IN_LEVEL is indexed by sm_difficulty - 1, which requires a value
        // from 1 to 4.
        bool performanceLimitReached = (totNumOfTiles >= Tuner.MAX_NUMBER_OF_BRICKS_IN_LEVEL[GameEngine.sm_difficulty - 1]);
        
        // An area is filled while the budget and the brick cap allow it. It is filled regardless
        // of both while the key, or a requested bonus, is still pending, because those are only
        // placed inside occupyArea.
        if((difficultyBudget > 0 && !performanceLimitReached) || !keyBrickAdded || (a_bonusBrick && !bonusBrickAdded))
        {
          if(unicolorArea)
          {
            // In per-area color mode, each filled area draws its own scheme.
            colorParm    = Math.Abs(GameEngine.smRand.nextInt()) % NUM_OF_COLOR_SCHEMES;
          }
          
          // numOfTotBlocks is still 0 at this point, so each area writes directly after the tiles
          // of the earlier areas.
          occupyArea(pointField, i, numOfAreas, a_offset + totNumOfTiles + numOfTotBlocks, minPoint, maxPoint, a_difficulty, a_bonusBrick);
          
          // Early returns in occupyArea leave numOfTilesInArea at 0, so nothing is counted for
          // that area.
          if(numOfTilesInArea > 0)
          {
            totNumOfTiles                     += numOfTilesInArea;
            // The budget can go negative if an area overspends. The next per-square share then
            // drops to 0 or below, and minPoint is clamped to 0.
            difficultyBudget         -= numOfDifficultyPointsInArea;
            numOfFreePositionsInLevel += x * y - numOfOccupiedPositionsInArea;
          }
        }
        else
        {
          numOfFreePositionsInLevel += x * y;
        }
        
        numOfSquares -= x * y;
        
        if(numOfSquares > 0)
        {
          // Example: with 40000 total, a first 4x4 area spending 9000 leaves 31000 over 64
          // squares, 484 each.
          difficultyPerSquare = difficultyBudget / numOfSquares;
        }
      }
      
      // Appends the current model's blocks after all area tiles, as unbreakable type 2 tiles at
      // the model's level coordinates. Model 0 has a count of 0 and adds nothing.
      for(int i = MODEL_BLOCK_OFFSET; i < smCurrModel[MODEL_LENGTH_OFFSET] * MODEL_SIZEOF_BLOCK_DATA + MODEL_BLOCK_OFFSET; i += MODEL_SIZEOF_BLOCK_DATA)
      {
        Tile block = new Tile();
        block.encodeTileSimplexStatus(smCurrModel[i + MODEL_SIZE_OFFSET], 2, COLOR_OF_UNBREAKABLE, 0, 0,
            smCurrModel[i + MODEL_XPOS_OFFSET], smCurrModel[i + MODEL_YPOS_OFFSET]);
        GameEngine.smTileVector[numOfTotBlocks + totNumOfTiles + a_offset] = block;
            
        numOfTotBlocks++;
      }
      
      // numOfBlockers is 0 here and goes into slot 5. The stored difficulty is what the areas
      // actually spent, clamped at 0.
      setLayerData(a_index, a_offset, numOfTotBlocks + totNumOfTiles, totNumOfTiles,
          GENERATION_AREA_OFFSET_X, GENERATION_AREA_OFFSET_Y, GENERATION_AREA_WIDTH,
          GENERATION_AREA_HEIGHT, numOfBlockers, Math.Max(0, a_difficulty - difficultyBudget));
          
      return numOfTotBlocks + totNumOfTiles;
    }

    /// <summary>
    /// Fills the eight metadata slots of layer a_index. Slot 3 packs the generation rectangle in
    /// the areaItem layout; with generateLevel's values (x 0, y 3, width 20, height 8) it is 3
    /// &lt;&lt; 16 | 20 &lt;&lt; 8 | 8 = 201736.
    /// </summary>
    private void setLayerData(int a_index, int a_offset, int a_totNumOfTiles, int a_numOfTiles,
        int a_offsetX, int a_offsetY, int a_width, int a_height, int a_model, int a_difficulty)
    {
      GameEngine.smLayersMetadata[a_index][0] = 0;           // type, not used yet
      GameEngine.smLayersMetadata[a_index][1] = a_totNumOfTiles;
      GameEngine.smLayersMetadata[a_index][2] = a_numOfTiles;
      GameEngine.smLayersMetadata[a_index][3] = (a_offsetX & AREA_POSX_MASK)           << AREA_POSX_BIT
          | (a_offsetY & AREA_POSY_MASK) << AREA_POSY_BIT
          | (a_width & AREA_WIDTH_MASK)        << AREA_WIDTH_BIT
          | (a_height & AREA_HEIGHT_MASK);
      GameEngine.smLayersMetadata[a_index][4] = 0;           // not defined yet
      GameEngine.smLayersMetadata[a_index][5] = a_model;
      GameEngine.smLayersMetadata[a_index][6] = a_difficulty;
      GameEngine.smLayersMetadata[a_index][7] = a_offset;
    }
    
    /// <summary>
    /// Recursively splits a rectangle into quadrants and stores the kept pieces in smAreas from
    /// a_index, returning the next free index. A piece with a side of 2 or less is kept, a piece
    /// wider or taller than 8 is always split, and otherwise a roll decides. Pieces starting at or
    /// right of a_clipX are dropped, and the others are clipped to it.
    /// </summary>
    private int doAreaDivision(int a_index, int a_x, int a_y, int a_width, int a_height, int a_clipX)
    {
      // Zero-sized quadrants, produced by a split at 0, also arrive here and are dropped by the
      // size check.
      if(a_width <= AREA_WIDTH_MIN || a_height <= AREA_HEIGHT_MIN)
      {
        if(a_x < a_clipX && a_width > 0 && a_height > 0)
        {
          smAreas[a_index++] = areaItem(a_x, a_y, Math.Min(a_width, a_clipX - a_x), a_height);
        }
      }
      else if(a_width > AREA_WIDTH_MAX || a_height > AREA_HEIGHT_MAX
          || Math.Abs(GameEngine.smRand.nextInt() % PERCENTAGE_100) <= PROBABILITY_OF_AREA_DIVISION)
      {
        // Split points are multiples of 2 below the size; width 10 gives w1 of 0, 2, 4, 6 or 8. A
        // split at 0 leaves empty quadrants plus one quadrant equal to the whole, which is then
        // rolled again.
        int w1 = AREA_WIDTH_MIN * (Math.Abs(GameEngine.smRand.nextInt()) % (a_width / AREA_WIDTH_MIN));
        int h1 = AREA_HEIGHT_MIN * (Math.Abs(GameEngine.smRand.nextInt()) % (a_height / AREA_HEIGHT_MIN));
        
        // Quadrants are visited top-left, top-right, bottom-left, bottom-right, and each call
        // continues from the index the previous one returned.
        for(int i = 0; i < 4; i++)
        {
          a_index = doAreaDivision(a_index,
              i == 1 || i == 3 ? a_x + w1 : a_x,
              a_y + (i == 2 || i == 3 ? h1 : 0),
              i == 0 || i == 2 ? w1 :  a_width - w1,
              i == 0 || i == 1 ? h1 : a_height - h1, a_clipX);
        }
      }
      else if(a_x < a_clipX)
      {
        smAreas[a_index++] = areaItem(a_x, a_y, Math.Min(a_width, a_clipX - a_x), a_height);
      }
      
      return a_index;
    }

    /// <summary>
    /// Shuffles the first a_numOfAreas entries of smAreas in place. Position i is swapped with a
    /// random index below a_numOfAreas - i, a range that shrinks by one each step. Example with 3
    /// areas: r is drawn from 0-2, then from 0-1, and is then 0.
    /// </summary>
    private void doAreaPermutation(int a_numOfAreas)
    {
      int r       = 0;
      int t       = 0;
      int i       = 0;
      int iters   = a_numOfAreas;
      
      while(i < a_numOfAreas)
      {
        r            = Math.Abs(GameEngine.smRand.nextInt()) % iters;
        t            = smAreas[i];
        smAreas[i]   = smAreas[r];
        smAreas[r]   = t;
        i++;
        iters--;
      }
    }
    
    /// <summary>
    /// Fills one area and reports through numOfTilesInArea and numOfDifficultyPointsInArea. It
    /// builds the area in smTempArray, either from a template or cell by cell followed by 2x2 merge
    /// passes. It then emits tiles in pairs, as placed and mirrored, and may turn a size 3 block
    /// into the key or bonus. a_offset is where this area's output starts in smTileVector.
    /// </summary>
    private void occupyArea(int [][] a_pointField, int a_index, int a_numOfAreas,
        int a_offset, int a_minBudget, int a_maxBudget, int a_totBudget, bool a_bonusBrick)
    {
      int areaX  = getAreaXPos(smAreas[a_index]);
      int areaY  = getAreaYPos(smAreas[a_index]);
      int w      = getAreaWidth(smAreas[a_index]);
      int h      = getAreaHeight(smAreas[a_index]);
      // The budget is drawn from a_minBudget up to a_maxBudget - 1; generateLevel keeps the
      // difference at least 1.
      int budget = a_minBudget + Math.Abs(GameEngine.smRand.nextInt()) % (a_maxBudget - a_minBudget);
      
      int numOfBlocksOnBriddle = 0;
      int totNumOfPointsInArea = 0;
      
      numOfTilesInArea                      = 0;
      numOfOccupiedPositionsInArea              = 0;
      numOfDifficultyPointsInArea   = 0;
      
      int n;
      // The whole grid is cleared because a smaller area uses a different stride and would
      // otherwise read stale tiles.
      for(n = 0; n < smTempArray.Length; n++)
      {
        smTempArray[n] = null;
      }
      
      // Areas narrower or shorter than 2 cells produce nothing, and the counters stay 0.
      if(w < AREA_WIDTH_MIN || h < AREA_HEIGHT_MIN)
      {
        return;
      }
      
      for(int y = 0; y < h; y++)
      {
        for(int x = 0; x < w; x++)
        {
          totNumOfPointsInArea += a_pointField[y + areaY][x + areaX];
        }
      }
      
      // An area whose cells are all blocked by the model has no weight. Returning here also keeps
      // the divisions below from dividing by zero.
      if(totNumOfPointsInArea == 0)
      {
        return;
      }
      
      // The row chosen grows with the budget relative to the area's weight. Example: a budget of
      // 8000 on an area totalling 30000 gives 16000 / 30000 = 0, so row 0 is used and every filled
      // cell becomes type 3.
      int solutionIndex = Math.Min((SPECIAL_SOLUTION_INDEX_PRECISION * budget) / totNumOfPointsInArea, SPECIAL_SOLUTION_NUM_OF_ROWS - 1);
      int minNumberOfBlockersUsedToAvoidStuckTiles  = SOLUTIONS_FOR_DIOPHANTINE_EQUATION[SPECIAL_SOLUTION_INDEX_PRECISION * solutionIndex];
      int minNumberOfType3BlockersUsedToAvoidStuckTiles  = SOLUTIONS_FOR_DIOPHANTINE_EQUATION[SPECIAL_SOLUTION_INDEX_PRECISION * solutionIndex + 1];
      // Per-cell chance of getting a tile in the fill pass. Example: 100 * 8000 / 30000 = 26, so
      // rolls 0-26 place a tile.
      int useSpecialTemplateProb       = Math.Min((PERCENTAGE_100 * budget) / totNumOfPointsInArea, PERCENTAGE_100);
      bool fillArea                    = true;
      int sum                          = 0;
      int[] _t;
      
      // Only these exact sizes have templates; any other area is filled cell by cell.
      if(w == 2 && h == 4)
      {
        _t = smTemplates2x4;
      }
      else if(w == 4 && h == 2)
      {
        _t = smTemplates4x2;
      }
      else if(w == 4 && h == 4)
      {
        _t = smTemplates4x4;
      }
      else if(w == 4 && h == 6)
      {
        _t = smTemplates4x6;
      }
      else if(w == 6 && h == 2)
      {
        _t = smTemplates6x2;
      }
      else if(w == 6 && h == 6)
      {
        _t = smTemplates6x6;
      }
      else if(w == 4 && h == 8)
      {
        _t = smTemplates4x8;
      }
      else
      {
        _t = null;
      }
      
      if(GameEngine.sm_difficulty != 4)
      {
        // Templates are tried on 41 of 100 rolls, and never at difficulty 4.
        if(Math.Abs(GameEngine.smRand.nextInt()) % PERCENTAGE_100 <= PROBABILITY_OF_USING_TEMPLATES && _t != null)
        {
          int selIndex      = TEMPLATE_START_OFFSET;
          // Starts from a random template and follows next indices. Because the list is a ring,
          // the loop below checks each template once in turn.
          int templateIndex = Math.Abs(GameEngine.smRand.nextInt()) % _t[NUM_OF_TEMPLATES_OFFSET];
          int k;
          
          for(k = 0; k < templateIndex; k++)
          {
            selIndex = _t[selIndex + NEXT_TEMPLATE_OFFSET];
          }
          
          templateIndex = -1;
          
          for(k = 0; k < _t[NUM_OF_TEMPLATES_OFFSET]; k++)
          {
            // Templates whose minimum game difficulty is above the current level are skipped.
            if(GameEngine.sm_difficulty >= _t[selIndex + MIN_DIFFICULTY_OFFSET])
            {
              int sumOfPoints = 0;
              for(int kk = 0; kk < _t[selIndex]; kk++)
              {
                Tile t = new Tile(_t[selIndex + TILE_START_OFFSET + kk]);
                
                int size = t.TileSimplexSize;
                int type = t.TileSimplexType;
                
                int gridPosX = t.TileSimplexGridXPos;
                int gridPosY = t.TileSimplexGridYPos;
                
                // A template's score is each tile's type multiplier times the smallest weight
                // under it. For example, a size 2 type 4 tile over weights 1900 and 1950 scores 2
                // * 1900 = 3800.
                sumOfPoints += getPoints(a_pointField, size, type, areaX, areaY, gridPosX, gridPosY);
              }
              
              // A template is taken only if its score falls between the area's min and max budget;
              // the drawn budget plays no part here.
              if(sumOfPoints >= a_minBudget && sumOfPoints <= a_maxBudget)
              {
                sum = sumOfPoints;
                templateIndex = selIndex;
                break;
              }
            }
            
            selIndex = _t[selIndex + NEXT_TEMPLATE_OFFSET];
          }
          
          // If no template fits, fillArea stays true and the area falls through to the
          // cell-by-cell fill.
          if(templateIndex != -1)
          {
            fillArea = false;
            
            // One scheme and three channel patterns are drawn per applied template, so tiles
            // sharing a color code recolor together except where flip-flop or random patterns vary
            // them.
            int templateColorParm  = Math.Abs(GameEngine.smRand.nextInt()) % NUM_OF_COLOR_SCHEMES;
            
            smColorPatternR     = Math.Abs(GameEngine.smRand.nextInt()) % NUM_OF_COLOR_PATTERNS;
            smColorPatternG     = Math.Abs(GameEngine.smRand.nextInt()) % NUM_OF_COLOR_PATTERNS;
            smColorPatternB     = Math.Abs(GameEngine.smRand.nextInt()) % NUM_OF_COLOR_PATTERNS;
            
            for(int T = 0; T < _t[templateIndex]; T++)
            {
              Tile t            = new Tile(_t[templateIndex + TILE_START_OFFSET + T]);
              int size          = t.TileSimplexSize;
              int gridPosX      = t.TileSimplexGridXPos;
              int gridPosY      = t.TileSimplexGridYPos;
              
              // Template positions are area-local and are moved to level coordinates here. The
              // scratch index below still uses the local ones.
              t.TileSimplexGridXPos    = areaX + gridPosX;
              t.TileSimplexGridYPos    = GENERATION_AREA_OFFSET_Y + areaY + gridPosY;
              
              // Counting size 3 blocks affects the key: if any exist, the key or bonus replaces
              // one of them on emission instead of being forced into the area's corner.
              if(size == 3)
              {
                numOfBlocksOnBriddle++;
              }
              
              int color = t.TileSimplexColor;
              
              // Unicolor modes override template colors. Otherwise only the R, G and B codes are
              // remapped, and fixed colors such as blockers stay as they are.
              if(unicolor || unicolorArea)
              {
                color = colorParm;
              }
              else
              switch(color)
              {
                case COLOR_R:
                  color =  getColorR(templateColorParm);
                  break;
                case COLOR_G:
                  color =  getColorG(templateColorParm);
                  break;
                case COLOR_B:
                  color =  getColorB(templateColorParm);
                  break;
              }
              
              t.TileSimplexColor   = color;
              
              smTempArray[w * gridPosY + gridPosX] = t;
            }
          }
        }
      }
      
      // Cell-by-cell fill, used when no template was applied; its merge passes follow.
      if(fillArea)
      {
        for(int y = 0; y < h; y++)
        {
          for(int x = 0; x < w; x++)
          {
            int points = a_pointField[areaY + y][areaX + x];
            
            // A blocked cell gets an unbreakable tile in the scratch grid. That tile is never
            // emitted, but it stops merges from covering the cell.
            if(points == 0)
            {
              smTempArray[w * y + x] = new Tile();
              smTempArray[w * y + x].encodeTileSimplexStatus(1, 2, COLOR_OF_UNBREAKABLE, 0, 0, areaX + x, GENERATION_AREA_OFFSET_Y + areaY + y); // unbreakable
            }
            else if(sum < budget && sum + points < a_maxBudget && Math.Abs(GameEngine.smRand.nextInt()) % PERCENTAGE_100 <= useSpecialTemplateProb)
            {
              // A cell gets here only if sum is below the drawn budget, adding its weight keeps
              // sum below the max, and a roll up to useSpecialTemplateProb passes. This second
              // roll then picks the type from the solution row.
              int r = Math.Abs(GameEngine.smRand.nextInt()) % PERCENTAGE_100;
              
              int type, color, difficulty;
              
              // Difficulty 1 always makes type 3, and difficulty 2 never goes past type 4.
              if(r <= minNumberOfBlockersUsedToAvoidStuckTiles || GameEngine.sm_difficulty == 1 )
              {
                type         = 3;
                color        = unicolor || unicolorArea ? colorParm
                                                           : Math.Abs(GameEngine.smRand.nextInt()) % NUM_OF_COLOR_SCHEMES;
                difficulty   = 1;
              }
              else if(r <= minNumberOfType3BlockersUsedToAvoidStuckTiles || GameEngine.sm_difficulty == 2)
              {
                type         = 4;
                color        = COLOR_OF_BLOCKER_2;
                difficulty   = 2;
              }
              else
              {
                type         = 5;
                color        = COLOR_OF_BLOCKER_4;
                difficulty   = 4;
              }
              
              smTempArray[w * y + x] = new Tile();
              smTempArray[w * y + x].encodeTileSimplexStatus(1, type, color, 0, 0, areaX + x, GENERATION_AREA_OFFSET_Y + areaY + y);
              
              // The weight counts once for type 3, twice for type 4 and four times for type 5,
              // matching the multipliers in getPoints.
              sum += difficulty * points;
            }
          }
        }
        
        // Merge probabilities fall as the level budget rises from smMinPoints to smMaxPoints. At
        // the bottom both are 50; at the top the single merge reaches 0 and the double merge 25. A
        // budget below smMinPoints pushes both above 50.
        int totLevelDifficulty    = a_totBudget;
        int partialLevelDifficulty = totLevelDifficulty - smMinPoints;
        int range                = smMaxPoints - smMinPoints;
        
        int probOfMergeOfBlocks        = PERCENTAGE_050 - PERCENTAGE_050 * partialLevelDifficulty / range;
        int probOfDoubleMergeOfBlocks  = PERCENTAGE_050 - PERCENTAGE_050 * partialLevelDifficulty / (2 * range);
        
        // search for 2x2 blocks
        for(int areaY2 = 0; areaY2 < h; areaY2 += 2)
        {
          for(int areaX2 = 0; areaX2 < w; areaX2 += 2)
          {
            smTempBlocks[0] = smTempArray[w * areaY2 + areaX2];
            smTempBlocks[1] = smTempArray[w * areaY2 + areaX2 + 1];
            smTempBlocks[2] = smTempArray[w * (areaY2 + 1) + areaX2];
            smTempBlocks[3] = smTempArray[w * (areaY2 + 1) + areaX2 + 1];
            
            if(smTempBlocks[0] == null && smTempBlocks[1] == null && smTempBlocks[2] == null && smTempBlocks[3] == null)
            {
              continue;
            }
            
            // top and bottom each mark a row of the window that contains an unbreakable tile.
            bool top    = (smTempBlocks[0] != null && smTempBlocks[0].TileSimplexType == 2) ||
                          (smTempBlocks[1] != null && smTempBlocks[1].TileSimplexType == 2);
            bool bottom = (smTempBlocks[2] != null && smTempBlocks[2].TileSimplexType == 2) ||
                          (smTempBlocks[3] != null && smTempBlocks[3].TileSimplexType == 2);
                          
            bool hasUnbreakable = top || bottom;
            
            // Nothing can merge if both rows are blocked, or if the only other row is empty.
            if(top && bottom)
            {
              continue;
            }
            
            if(top && smTempBlocks[2] == null && smTempBlocks[3] == null)
            {
              continue;
            }
            
            if(bottom && smTempBlocks[0] == null && smTempBlocks[1] == null)
            {
              continue;
            }
            
            int sumOfPointsTP = 0;
            int minOfPointsTP = 0;
            
            int controlVariable = Math.Abs(GameEngine.smRand.nextInt()) % PERCENTAGE_100;
            
            // A merge happens on a roll up to probOfMergeOfBlocks. A window containing an
            // unbreakable also uses the double-merge range for this, because a 2x2 block cannot
            // cover the unbreakable.
            if(controlVariable <= probOfMergeOfBlocks || (hasUnbreakable && controlVariable <= probOfMergeOfBlocks + probOfDoubleMergeOfBlocks))
            {
              int numOfMerges = 1;
              // pos is the row to merge. It is the free row when one row is blocked; otherwise it
              // is the top row, switched to the bottom on an odd second roll.
              int pos = top ? 1 : 0;
              
              controlVariable = Math.Abs(GameEngine.smRand.nextInt()) % PERCENTAGE_100;
              
              // Without an unbreakable, a second low roll merges both rows, with m = 0 and then 1,
              // starting from the top.
              if(controlVariable <= probOfMergeOfBlocks && !hasUnbreakable)
              {
                numOfMerges = 2;
              }
              else if((controlVariable & 1) == 1)
              {
                pos = bottom ? 0 : 1;
              }
              
              for(int m = 0; m < numOfMerges; m++)
              {
                bool type3Tile = Math.Abs(GameEngine.smRand.nextInt()) % 2 == 1;
                
                int variantForMergingBlocks = Math.Abs(GameEngine.smRand.nextInt()) % NUM_OF_COLOR_SCHEMES;
                
                // The block offset 2 * (m + pos) points at the two window cells of the merged row,
                // so only its occupied cells add weight.
                sumOfPointsTP = sumOfDifficultyPointsOfBlocks(a_pointField, areaX, areaY, areaX2,
                    areaY2 + m + pos, SPECIAL_SOLUTION_ROW_LENGTH, 1, smTempBlocks,
                    SPECIAL_SOLUTION_ROW_LENGTH * (m + pos));
                    
                minOfPointsTP = minOfDifficultyPoints(a_pointField, areaX, areaY, areaX2, areaY2 + m + pos, SPECIAL_SOLUTION_ROW_LENGTH, 1);
                
                // Ratio of occupied weight to the smallest weight. For example, 1900 and 1950 both
                // occupied give 3850 / 1900 = 2, a lone 1950 next to 1900 gives 1, and an empty
                // row gives 0, which matches no case below. minOfDifficultyPoints never returns 0,
                // so the division is defined.
                int specialBlockDifficulty = sumOfPointsTP / minOfPointsTP;
                
                // The ratio is capped by game difficulty: 1 allows only plain merges, 2 allows
                // type 4, and 3 and 4 allow up to type 5.
                switch(GameEngine.sm_difficulty)
                {
                  case 1:
                    specialBlockDifficulty = Math.Min(specialBlockDifficulty, 1);
                    break;
                    
                  case 2:
                    specialBlockDifficulty = Math.Min(specialBlockDifficulty, 2);
                    break;
                    
                  case 3:
                  case 4:
                    specialBlockDifficulty = Math.Min(specialBlockDifficulty, 4);
                    break;
                }
                
                switch(specialBlockDifficulty)
                {
                  case 1:
                    // A size 2 block covers the row's two cells. Type 3 takes a scheme color,
                    // while blockers use fixed colors.
                    doTileTransform(areaX, areaY, w, areaX2, areaY2 + m + pos, SPECIAL_SOLUTION_ROW_LENGTH, 1,
                        SPECIAL_SOLUTION_ROW_LENGTH, 3, unicolor || unicolorArea ? colorParm : variantForMergingBlocks);    // merge blocks
                    break;
                    
                  case 2:
                    doTileTransform(areaX, areaY, w, areaX2, areaY2 + m + pos, SPECIAL_SOLUTION_ROW_LENGTH, 1,
                        SPECIAL_SOLUTION_ROW_LENGTH, 4, COLOR_OF_BLOCKER_2);    // type 2 merge blocks
                    break;
                    
                  case 3:
                    {
                      int colorInDoubleMerge = type3Tile ? COLOR_OF_BLOCKER_2 : COLOR_OF_BLOCKER_4;
                      int typeInDoubleMerge = type3Tile ? 4 : 5;        // type 3 or 4
                      
                      doTileTransform(areaX, areaY, w, areaX2, areaY2 + m + pos, SPECIAL_SOLUTION_ROW_LENGTH, 1,
                          SPECIAL_SOLUTION_ROW_LENGTH, typeInDoubleMerge, colorInDoubleMerge);    // type 3 or type 4 merge blocks
                      break;
                    }
                    
                  case 4:
                    doTileTransform(areaX, areaY, w, areaX2, areaY2 + m + pos, SPECIAL_SOLUTION_ROW_LENGTH, 1,
                        SPECIAL_SOLUTION_ROW_LENGTH, 5, COLOR_OF_BLOCKER_4);
                    break;
                }
                
                // add up extra points
                sum += specialBlockDifficulty * minOfPointsTP - sumOfPointsTP;
              }
            }
            else if(!hasUnbreakable && controlVariable <= probOfMergeOfBlocks + probOfDoubleMergeOfBlocks)
            {
              // double merge...
              bool type3Tile = Math.Abs(GameEngine.smRand.nextInt()) % 2 == 1;
              
              // Double merge: the whole 2x2 window becomes one size 3 block, scored over both rows
              // at once.
              int variantForMergingBlocks = Math.Abs(GameEngine.smRand.nextInt()) % NUM_OF_COLOR_SCHEMES;
              
              sumOfPointsTP = sumOfDifficultyPointsOfBlocks(a_pointField, areaX, areaY, areaX2,
                  areaY2, 2, SPECIAL_SOLUTION_ROW_LENGTH, smTempBlocks, 0);
                  
              minOfPointsTP = minOfDifficultyPoints(a_pointField, areaX, areaY, areaX2, areaY2, 2, SPECIAL_SOLUTION_ROW_LENGTH);
              
              int specialBlockDifficulty = sumOfPointsTP / minOfPointsTP;
              
              switch(GameEngine.sm_difficulty)
              {
                case 1:
                  specialBlockDifficulty = Math.Min(specialBlockDifficulty, 1);
                  break;
                case 2:
                  specialBlockDifficulty = Math.Min(specialBlockDifficulty, 2);
                  break;
                case 3:
                case 4:
                  specialBlockDifficulty = Math.Min(specialBlockDifficulty, 4);
                  break;
              }
              
              switch(specialBlockDifficulty)
              {
                case 1:
                  doTileTransform(areaX, areaY, w, areaX2, areaY2,
                      SPECIAL_SOLUTION_ROW_LENGTH, SPECIAL_SOLUTION_ROW_LENGTH, 3, 3, unicolor || unicolorArea
                  ? colorParm : variantForMergingBlocks);    // double merging
                  break;
                case 2:
                  doTileTransform(areaX, areaY, w, areaX2, areaY2,
                      SPECIAL_SOLUTION_ROW_LENGTH, SPECIAL_SOLUTION_ROW_LENGTH, 3, 4, COLOR_OF_BLOCKER_2);  // type 2 double merging
                  break;
                case 3:
                  {
                    int colorInDoubleMerge = type3Tile ? COLOR_OF_BLOCKER_2 : COLOR_OF_BLOCKER_4;
                    int typeInDoubleMerge  = type3Tile ? 4 : 5;     // type 3 or 4
                    
                    doTileTransform(areaX, areaY, w, areaX2, areaY2,
                        SPECIAL_SOLUTION_ROW_LENGTH, SPECIAL_SOLUTION_ROW_LENGTH, 3, typeInDoubleMerge, colorInDoubleMerge);    // type 3 or type 4
                    break;
                  }
                case 4:
                  doTileTransform(areaX, areaY, w, areaX2, areaY2,
                      SPECIAL_SOLUTION_ROW_LENGTH, SPECIAL_SOLUTION_ROW_LENGTH, 3, 5, COLOR_OF_BLOCKER_4);
                  break;
              }
              
              // add up extra points
              sum += specialBlockDifficulty * minOfPointsTP - sumOfPointsTP;
              // A size 3 block formed here also counts toward numOfBlocksOnBriddle, so it can
              // later host the key or bonus.
              numOfBlocksOnBriddle++;
            }
          }
        }
      }
      
      // toBeAdded means a bonus was requested, the key is already placed, and the bonus is not yet
      // placed.
      bool toBeAdded = a_bonusBrick && keyBrickAdded && !bonusBrickAdded;
      
      // If the area has no size 3 block to host them, the key is forced into the second-to-last
      // area and a due bonus into the last area. Example with 6 areas: a_index 4 for the key, 5
      // for the bonus.
      bool lastGeneratedArea = (numOfBlocksOnBriddle == 0 && !keyBrickAdded && a_index == a_numOfAreas - 2);
      bool preLastGeneratedArea = (numOfBlocksOnBriddle == 0 && toBeAdded && a_index == a_numOfAreas - 1);
      
      for(int areaY3 = 0; areaY3 < h; areaY3++)
      {
        for(int areaX3 = 0; areaX3 < w; areaX3++)
        {
          // Forced placement runs once, at the first cell. The top-left 2x2 of the scratch grid is
          // flushed (its non-unbreakable tiles are written once, at their own positions) and
          // cleared. A size 3 key (type 1) or bonus (type 6) then goes at the mirrored x, and both
          // flags are cleared so the remaining cells take the normal path.
          if(lastGeneratedArea || preLastGeneratedArea)
          {
            for(int i = 0; i < SPECIAL_SOLUTION_ROW_LENGTH; i++)
            {
              for(int j = 0; j < SPECIAL_SOLUTION_ROW_LENGTH; j++)
              {
                Tile t = smTempArray[w * i + j];
                
                if(t != null && t.TileSimplexType != 2)  // not unbreakable
                {
                  GameEngine.smTileVector[a_offset + numOfTilesInArea++] = t;
                }
                smTempArray[w * i + j] = null;
              }
            }
            
            int tileType  = lastGeneratedArea ? 1 : 6;
            int tileColor = lastGeneratedArea ? COLOR_OF_KEY : COLOR_OF_BONUS;
            
            // Example: an area at x 2 puts the special tile at 20 - 2 - 2 = 16, the mirror of
            // columns 2-3.
            int gridPosX  = GENERATION_AREA_WIDTH - areaX - SPECIAL_SOLUTION_ROW_LENGTH;
            
            GameEngine.smTileVector[a_offset + numOfTilesInArea] = new Tile();
            GameEngine.smTileVector[a_offset + numOfTilesInArea++].encodeTileSimplexStatus(3, tileType, tileColor, 0, 0, gridPosX, GENERATION_AREA_OFFSET_Y + areaY);
            keyBrickAdded               = lastGeneratedArea || keyBrickAdded;
            bonusBrickAdded             = preLastGeneratedArea || bonusBrickAdded;
            
            lastGeneratedArea           = false;
            preLastGeneratedArea        = false;
          }
          else
          {
            // Normal path: every placed tile except unbreakables is written as a pair, the tile
            // itself and a mirrored copy.
            Tile t       = smTempArray[w * areaY3 + areaX3];
            int type     = t != null ? t.TileSimplexType : 0;
            
            if(t != null && type != 2) // not unbreakable
            {
              int size   = t.TileSimplexSize;
              // The mirrored x is 20 minus x minus the tile width, which is 1 for size 1 and 2 for
              // sizes 2 and 3. Example: a size 2 tile at x 3 mirrors to 15, covering columns
              // 15-16.
              int gridPosX = GENERATION_AREA_WIDTH -
                  t.TileSimplexGridXPos - (size == 1 ? SPECIAL_SOLUTION_INDEX_PRECISION / 2 : SPECIAL_SOLUTION_ROW_LENGTH);
              // Under color flip, a mirrored type 3 tile shifts its color by colorParm (1), so 2
              // becomes 0. Other types and the original tile keep their colors.
              int color    = type != 3 ? t.TileSimplexColor : (t.TileSimplexColor + (colorFlip ? colorParm : 0)) % 3;
              Tile tt = new Tile(t);
              
              tt.TileSimplexGridXPos  = gridPosX;
              tt.TileSimplexColor     = color;
              
              // While the key, or a due bonus, is pending, the first size 3 block met hosts it.
              // One half of the pair becomes the special tile, with the side chosen at random, and
              // the brick cap is bypassed.
              if(!keyBrickAdded || (toBeAdded && !bonusBrickAdded))
              {
                if(size == 3)
                {
                  Tile specialTile         = new Tile(t);
                  int specialTileType      = !keyBrickAdded ? 1 : 6;
                  int specialColor         = !keyBrickAdded ? COLOR_OF_KEY : COLOR_OF_BONUS;
                  
                  specialTile.TileSimplexType     = specialTileType;
                  specialTile.TileSimplexCounter       = 0;
                  specialTile.TileSimplexColor   = specialColor;
                  
                  if((Math.Abs(GameEngine.smRand.nextInt()) % 2) == 0)
                  {
                    GameEngine.smTileVector[a_offset + numOfTilesInArea++] = tt;
                    GameEngine.smTileVector[a_offset + numOfTilesInArea++] = specialTile;
                  }
                  else
                  {
                    // In this branch the special tile takes the mirrored position and the original
                    // tile stays at its own.
                    GameEngine.smTileVector[a_offset + numOfTilesInArea]   = specialTile;
                    GameEngine.smTileVector[a_offset + numOfTilesInArea++].TileSimplexGridXPos   = gridPosX;
                    GameEngine.smTileVector[a_offset + numOfTilesInArea++] = t;
                  }
                  if(!keyBrickAdded)
                  {
                    keyBrickAdded      = true;
                  }
                  else
                  {
                    bonusBrickAdded    = true;
                  }
                  continue;
                }
              }
              // The cap is checked before each pair, counting the tiles of earlier areas plus
              // those of this area.
              if(totNumOfTiles + numOfTilesInArea < Tuner.MAX_NUMBER_OF_BRICKS_IN_LEVEL[GameEngine.sm_difficulty - 1])
              {
                GameEngine.smTileVector[a_offset + numOfTilesInArea++] = tt;
                GameEngine.smTileVector[a_offset + numOfTilesInArea++] = t;
              }
            }
          }
        }
      }
      
      // Reported as the difficulty this area spent; the early returns above leave it at 0.
      numOfDifficultyPointsInArea = sum;
    }
    
    /// <summary>
    /// Clears an a_width by a_height rectangle of the scratch grid and puts one tile of the given
    /// size, type and color at its top-left cell, in level coordinates. Callers must count the
    /// cleared cells' weights first, because those tiles are gone afterwards.
    /// </summary>
    private void doTileTransform(int a_areaX, int a_areaY, int a_areaWidth, int a_x, int a_y, int a_width, int a_height, int a_size, int a_type, int a_color)
    {
      for(int y = a_y; y < a_y + a_height; y++)
      {
        for(int x = a_x; x < a_x + a_width; x++)
        {
          smTempArray[a_areaWidth * y + x] = null;
        }
      }
      
      smTempArray[a_areaWidth * a_y + a_x] = new Tile();
      smTempArray[a_areaWidth * a_y + a_x].encodeTileSimplexStatus(a_size, a_type, a_color, 0, 0, a_areaX + a_x, GENERATION_AREA_OFFSET_Y + a_areaY + a_y);
    }

    /// <summary>
    /// Totals the full 8x20 field, with blocked cells contributing 0.
    /// </summary>
    private static int sumOfPoints(int[][] a_field)
    {
      int sum = 0;
      
      for(int y = 0; y < GENERATION_AREA_HEIGHT; y++)
      {
        for(int x = 0; x < GENERATION_AREA_WIDTH; x++)
        {
          sum += a_field[y][x];
        }
      }
      
      return sum;
    }
    
    /// <summary>
    /// Scores a tile as its type multiplier (type 3: 1, type 4: 2, type 5: 4, any other type: 1)
    /// times the smallest positive weight under its footprint. Sizes 1, 2 and 3 cover 1x1, 2x1 and
    /// 2x2 cells.
    /// </summary>
    private int getPoints(int[][] a_field, int a_size, int a_type, int a_xOffset, int a_yOffset, int a_xPos, int a_yPos)
    {
      int w = 1;
      int h = 1;
      int p = 1;
      
      switch(a_size)
      {
        case 1:
          w = 1;
          h = 1;
          break;
        case 2:
          w = 2;
          h = 1;
          break;
        case 3:
          w = 2;
          h = 2;
          break;
      }
      
      switch(a_type)
      {
        case 3:
          p = 1;
          break;
        case 4:
          p = 2;
          break;
        case 5:
          p = 4;
          break;
      }
      
      return p * minOfDifficultyPoints(a_field, a_xOffset, a_yOffset, a_xPos, a_yPos, w, h);
    }
    
    /// <summary>
    /// Sums the weights of the rectangle cells whose matching a_blocks entry is non-null, stepping
    /// through a_blocks in reading order from a_blockOffset.
    /// </summary>
    private static int sumOfDifficultyPointsOfBlocks(int [][] a_pointField, int a_areaX, int a_areaY, int a_x, int a_y, int a_width, int a_height, Tile [] a_blocks, int a_blockOffset)
    {
      int result = 0;
      int index = 0;
      
      for(int y = a_y; y < a_y + a_height; y++)
      {
        for(int x = a_x; x < a_x + a_width; x++)
        {
          if(a_blocks[index + a_blockOffset] != null)
          {
            result += a_pointField[y + a_areaY][x + a_areaX];
          }
          index++;
        }
      }
      
      return result;
    }
    
    /**
     * Scans all the tiles in a "legal area" for the minimum difficulty score.
     *
     * @param   pointField    Area where the calculations will be done
     * @param   offsetX       x offset in the point field
     * @param   offsetY       y offset in the point field
     * @param   x             x position in units
     * @param   y             y position in units
     * @param   width         Width in units
     * @param   height        Height in units
     *
     * @return  Returns the smallest positive value found, or 1 if there is none.
     */
    private static int minOfDifficultyPoints(int [][] a_pointField, int a_offsetX, int a_offsetY, int a_x, int a_y, int a_width, int a_height)
    {
      // 1 serves both as the not-yet-found marker and as the fallback, so the result is never
      // below 1 and callers can divide by it.
      int result = 1;
      
      for(int y = a_y; y < a_y + a_height; y++)
      {
        for(int x = a_x; x < a_x + a_width; x++)
        {
          int p = a_pointField[y + a_offsetY][x + a_offsetX];
          if(p > 0)
          {
            if(result == 1 || p < result)
            {
              result = p;
            }
          }
        }
      }
      
      return result;
    }
    
    /// <summary>
    /// Each channel call toggles its flip-flop flag first and passes the new value, so a flip-flop
    /// channel alternates between shifted and unshifted on successive calls.
    /// </summary>
    private int getColorR(int a_param)
    {
      return getColor(smColorPatternR, COLOR_R, smColorFlipflopR = !smColorFlipflopR, a_param);
    }
    
    private int getColorG(int a_param)
    {
      return getColor(smColorPatternG, COLOR_G, smColorFlipflopG = !smColorFlipflopG, a_param);
    }
    
    private int getColorB(int a_param)
    {
      return getColor(smColorPatternB, COLOR_B, smColorFlipflopB = !smColorFlipflopB, a_param);
    }
    
    /// <summary>
    /// Maps a channel to a scheme color from 0 to 2. The normal pattern adds a_param, flip-flop
    /// adds it on alternate calls, and random ignores both. Example: channel G (1) with a_param 2
    /// under normal gives 3 % 3 = 0.
    /// </summary>
    private int getColor(int a_pattern, int a_color, bool a_flipflop, int a_param)
    {
      int result = a_color;
      
      switch(a_pattern)
      {
        case COLOR_PATTERN_NORMAL:
          result += a_param;
          break;
          
        case COLOR_PATTERN_FLIPFLOP:
          result += a_flipflop ? a_param : 0;
          break;
          
        case COLOR_PATTERN_RANDOM:
          result = Math.Abs(GameEngine.smRand.nextInt());
          break;
      }
      
      return result % NUM_OF_COLOR_SCHEMES;
    }

    /// <summary>
    /// Unpacks a field written by areaItem. Masking after the shift keeps only 8 bits, even when
    /// bit 31 of the packed value is set.
    /// </summary>
    public static int getAreaXPos(int a_value)
    {
      return ((a_value >> AREA_POSX_BIT) & AREA_POSX_MASK);
    }
    
    public static int getAreaYPos(int a_value)
    {
      return ((a_value >> AREA_POSY_BIT) & AREA_POSY_MASK);
    }
    
    public static int getAreaWidth(int a_value)
    {
      return ((a_value >> AREA_WIDTH_BIT) & AREA_WIDTH_MASK);
    }
    
    public static int getAreaHeight(int a_value)
    {
      return (a_value >> AREA_HEIGHT_BIT) & AREA_HEIGHT_MASK;
    }
    
    /// <summary>
    /// Packs an area into one int, keeping only the low 8 bits of each value. Example: x 4, y 2,
    /// width 6, height 4 gives 67241476.
    /// </summary>
    public static int areaItem(int a_xPos, int a_yPos, int a_width, int a_height)
    {
      return (a_xPos & AREA_POSX_MASK)      << AREA_POSX_BIT
          | (a_yPos & AREA_POSY_MASK)       << AREA_POSY_BIT
          | (a_width & AREA_WIDTH_MASK)     << AREA_WIDTH_BIT
          | (a_height & AREA_HEIGHT_MASK);
    }

    /// <summary>
    /// Copies smPointFieldA into pointField and zeroes the cells under each model block, so
    /// occupyArea puts unbreakable placeholders there instead of tiles. Block triples are read from
    /// slot 4 to the end of the array.
    /// </summary>
    private void setPointFieldForModel(int [][] pointField, int [] model)
    {
      for(int y = 0; y < GENERATION_AREA_HEIGHT; y++)
      {
        for(int x = 0; x < GENERATION_AREA_WIDTH; x++)
        {
          pointField[y][x] = smPointFieldA[y][x];
        }
      }
      for(int i = MODEL_BLOCK_OFFSET; i < model.Length; i += MODEL_SIZEOF_BLOCK_DATA)
      {
        int x = model[i + MODEL_XPOS_OFFSET];
        // Example: a model at level row 6 maps to field row 3.
        int y = model[i + MODEL_YPOS_OFFSET] - 3; // 3 = number of rows in generator point field taken up by dead area
        
        switch(model[i + MODEL_SIZE_OFFSET])
        {
          case 1:
            pointField[y][x] = 0;
            break;
            
          case 2:
            pointField[y][x] = 0;
            pointField[y][x + 1] = 0;
            break;
            
          case 3:
            pointField[y][x] = 0;
            pointField[y][x + 1] = 0;
            pointField[y + 1][x] = 0;
            pointField[y + 1][x + 1] = 0;
            break;
        }
      }
    }
}
