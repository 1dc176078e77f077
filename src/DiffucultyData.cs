using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The difficulty table, one row per level id from -1 to 23 (22 and 23 are the extra level): the
/// face weights for the ghost card (GCA) and for the other cards (CCA), each summing to 100, and
/// the success rates of the three skills in percent.
/// </summary>
public class DiffucultyData
{
    public const string FilePath = "Difficulty/DifficultyData";
    private static DiffucultyData m_Instance;
    private Dictionary<int, LevelData> m_Levels = new Dictionary<int, LevelData>();

    public static DiffucultyData Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new DiffucultyData();
            }
            return m_Instance;
        }
    }

    public class LevelData
    {
        private List<int> m_GCA = new List<int>();
        private List<int> m_CCA = new List<int>();
        public int Doubt;
        public int Nervous;
        public int Snirk;

        public List<int> getGCA()
        {
            return m_GCA;
        }

        public List<int> getCCA()
        {
            return m_CCA;
        }

        /// <summary>
        /// Columns: id, five GCA weights, five CCA weights, Doubt, Nervous, Snirk.
        /// </summary>
        public LevelData(string[,] grid, int row)
        {
            for (int j = 0; j < 5; j++)
            {
                m_GCA.Add(int.Parse(grid[1 + j, row]));
                m_CCA.Add(int.Parse(grid[6 + j, row]));
            }
            Doubt = int.Parse(grid[11, row]);
            Nervous = int.Parse(grid[12, row]);
            Snirk = int.Parse(grid[13, row]);
        }
    }

    public void load()
    {
        TextAsset binAsset = Resources.Load(FilePath) as TextAsset;
        string[,] grid = Utility.CSVReader.SplitCsvGrid(binAsset.text);
        m_Levels.Clear();
        // Line 0, the header, is never read into the grid.
        for (int y = 1; y < grid.GetLength(1); y++)
        {
            if (!string.IsNullOrEmpty(grid[0, y]))
            {
                m_Levels[int.Parse(grid[0, y])] = new LevelData(grid, y);
            }
        }
    }

    public LevelData getDiffData(int id)
    {
        return m_Levels[id];
    }
}
