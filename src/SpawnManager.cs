/*
 * Maintains a board of grid cells, records which object occupies each cell, and places pooled
 * enemies and blocks into free cells wave by wave. Start has to run first: it maps the grid
 * transforms, loads the level data and its endless settings, then pre-instantiates one pool per
 * spawn type. Placement goes through AddCellOccupant and removal through RemoveCellOccupant, and
 * these keep the occupancy array and four category lists in step. SpawnWave fills a wave, then
 * turn-driven calls shuffle enemies, cascade blocks down a row or refill blocks before the next
 * round starts. Despawn and EndWave report progress through static events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance created. Awake destroys any later duplicate, so Instance refers to
    /// that first manager.
    /// </summary>
    private static SpawnManager _instance;
    [SerializeField]
    public LevelData levelData;

    /// <summary>
    /// Holds the wave numbers used as boss waves in Domination endless play. InitializeBossQueue
    /// fills it once, and currentBossIndex walks it cyclically modulo bossCount.
    /// </summary>
    private List<int> bossQueue = new List<int>();
    private int currentBossIndex = 0;

    public Transform gridRoot;
    /// <summary>
    /// Holds the cell transforms as [row, column]. cellOccupancy has the same shape and stores, for
    /// each cell, the object on it or null. An object larger than one cell appears in every cell it
    /// covers.
    /// </summary>
    private Transform[,] grid;
    private Transform[,] cellOccupancy;

    public static SpawnManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Maps each spawn type to its pre-instantiated, inactive objects. poolIndexer keeps the index
    /// last handed out, and Spawn cycles through that index so objects are reused rather than
    /// created during play.
    /// </summary>
    Dictionary<SpawnType, List<Transform>> pool;
    Dictionary<SpawnType, int> poolIndexer;

    /// <summary>
    /// Starts at 1 and advances in EndWave. finalWave is the wave of the last spawnDatas entry, not
    /// necessarily the highest wave listed.
    /// </summary>
    int currentWave = 1;
    int finalWave;

    List<Transform> _enemyList = new List<Transform>();
    List<Transform> blockList = new List<Transform>();
    List<Transform> specialBlockList = new List<Transform>();
    List<Transform> shiftyBlockList = new List<Transform>();

    /// <summary>
    /// These waits are created once and reused by every coroutine run, rather than allocating a new
    /// WaitForSeconds on each yield.
    /// </summary>
    WaitForSeconds cascadeInterval = new WaitForSeconds(0.1f);
    WaitForSeconds spawnTileInterval = new WaitForSeconds(0.1f);
    WaitForSeconds waitBeforeSpecialBlockSpawn = new WaitForSeconds(0.4f);
    WaitForSeconds randomBlocksInterval = new WaitForSeconds(0.06f);
    WaitForSeconds enemyShuffleDelay = new WaitForSeconds(0.5f);
    WaitForSeconds enemyShuffleInterval = new WaitForSeconds(0.1f);
    WaitForSeconds startRoundDelay = new WaitForSeconds(0.2f);

    /// <summary>
    /// The first instance claims the singleton. The second check runs after that assignment, so
    /// only a later duplicate reaches Destroy.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    public delegate void EnemiesSpawned();
    /// <summary>
    /// The events are static, so listeners subscribe without holding the instance. Each one is
    /// raised only when it has at least one subscriber.
    /// </summary>
    public static event EnemiesSpawned OnEnemiesSpawned;

    public delegate void EnemyDestroyed(GameObject enemy);
    public static event EnemyDestroyed OnEnemyDestroyed;

    public delegate void EnemiesCleared();
    public static event EnemiesCleared OnEnemiesCleared;

    public delegate void BlockDestroyed(GameObject block);
    public static event BlockDestroyed OnBlockDestroyed;

    public delegate void BlocksCleared();
    public static event BlocksCleared OnBlocksCleared;

    public delegate void WaveEnd();
    public static event WaveEnd OnWaveEnded;

    /// <summary>
    /// The order matters here. InitializePoolData reads the levelData chosen and the isEndless flag
    /// set by InitializeLevelData.
    /// </summary>
    void Start()
    {
        InitializeGridArray();
        InitializeLevelData();
        InitializePoolData();
    }

    /// <summary>
    /// Rows come from gridRoot's children and columns from the first row's children. For example, 8
    /// rows of 7 cells gives grid[8,7], and every row must have at least as many children as the
    /// first row.
    /// </summary>
    void InitializeGridArray()
    {
        if (gridRoot)
        {
            int rows = gridRoot.transform.childCount;
            int cols = gridRoot.transform.GetChild(0).transform.childCount;
            grid = new Transform[rows, cols];
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    grid[row, col] = gridRoot.GetChild(row).GetChild(col);
                }
            }
        }
        // The occupancy array takes its dimensions from grid, so it is built only after grid.
        InitializeAllCells();
    }

    /// <summary>
    /// The GameManager's current level is used when one exists. Otherwise TestLevel is loaded from
    /// Resources and handed back to the GameManager. With no GameManager at all, the serialized
    /// levelData is kept.
    /// </summary>
    void InitializeLevelData()
    {
        if (GameManager.Instance)
        {
            if (GameManager.Instance.GetCurrentLevelData() != null)
            {
                levelData = GameManager.Instance.GetCurrentLevelData();
                Debug.Log("Using override Level : " + levelData.name);
            }
            else
            {
                levelData = Resources.Load<LevelData>("LevelData/TestLevel"); ;
                GameManager.Instance.SetLevelData(levelData);
                Debug.LogWarning("No Level Data Loaded. Loading backup from LevelData/TestLevel");
            }

        }

        // This requires spawnDatas to be non-empty. The last entry's wave becomes the final wave.
        finalWave = levelData.spawnDatas[levelData.spawnDatas.Count - 1].wave;

        InitEndlessSettings();
    }

    /// <summary>
    /// Endless tuning values, copied once from the event data. Outside the two endless modes they
    /// stay 0 and isEndless stays false.
    /// </summary>
    int enemyStartLevel;
    int blockStartLevel;
    int enemyLevelScaling;
    int blockLevelScaling;
    int bossEveryXWave;
    int bossCount;
    bool isEndless = false;

    void InitEndlessSettings()
    {
        // The wave selection in SpawnWaveRoutine and the level formulas in GetEndlessEnemyLevel
        // and GetEndlessBlockLevel use these values.
        if (levelData.gamePlayType == GamePlayType.DominationEndless)
        {
            enemyStartLevel = DominationEventManager.Instance.eventData.enemyStartLevel;
            blockStartLevel = DominationEventManager.Instance.eventData.blockStartLevel;
            enemyLevelScaling = DominationEventManager.Instance.eventData.enemyLevelScaling;
            blockLevelScaling = DominationEventManager.Instance.eventData.blockLevelScaling;
            bossEveryXWave = DominationEventManager.Instance.eventData.dominationBossEveryXWave;
            bossCount = DominationEventManager.Instance.eventData.dominationBossCount;
            isEndless = true;
        }
        else if (levelData.gamePlayType == GamePlayType.MobBossEndless)
        {
            enemyStartLevel = MobBossManager.Instance.eventData.enemyStartLevel;
            blockStartLevel = MobBossManager.Instance.eventData.blockStartLevel;
            enemyLevelScaling = MobBossManager.Instance.eventData.enemyLevelScaling;
            blockLevelScaling = MobBossManager.Instance.eventData.blockLevelScaling;
            // With both values at 0, no waves are set aside for bosses, and every wave from 1 to
            // finalWave can be picked at random.
            bossEveryXWave = 0;
            bossCount = 0;
            isEndless = true;
        }
    }

    /// <summary>
    /// Each spawnDatas entry adds instances to the pool for its spawn type. The pool and a child
    /// GameObject named after the type, used as the parent, are created on first sight.
    /// </summary>
    void InitializePoolData()
    {
        pool = new Dictionary<SpawnType, List<Transform>>();
        poolIndexer = new Dictionary<SpawnType, int>();

        for (int i = 0; i < levelData.spawnDatas.Count; i++)
        {
            SpawnType key = levelData.spawnDatas[i].spawn;

            GameObject newParent;
            if (!pool.ContainsKey(key))
            {
                pool.Add(key, new List<Transform>());
                poolIndexer.Add(key, 0);

                newParent = new GameObject();
                newParent.transform.SetParent(transform);
                newParent.name = key.ToString();
            }
            else
            {
                // A repeated spawn type reuses its parent by looking it up by name. This relies on
                // the name given when the pool was first made.
                newParent = transform.Find(key.ToString()).gameObject;
            }

            // BLOCK and SPECIAL entries stop at 20 instances, and other entries get 50. Entries
            // that share a spawn type add to the same list, so two RedBlock BLOCK entries give a
            // pool of 40.
            for (int p = 0; p < 50; p++)
            {
                if ((levelData.spawnDatas[i].blockType == BlockType.SPECIAL && p >= 20) || (levelData.spawnDatas[i].blockType == BlockType.BLOCK && p >= 20))
                {
                    break;
                }

                // Blocks and special blocks load from Resources under Blocks/, and enemies under
                // Enemies/, each named after the spawn type.
                string path = string.Empty;
                switch (levelData.spawnDatas[i].blockType)
                {
                    case BlockType.BLOCK:
                        path = string.Format("Blocks/{0}", levelData.spawnDatas[i].spawn.ToString());
                        break;
                    case BlockType.SPECIAL:
                        path = string.Format("Blocks/{0}", levelData.spawnDatas[i].spawn.ToString());
                        break;
                    case BlockType.ENEMY:
                        path = string.Format("Enemies/{0}", levelData.spawnDatas[i].spawn.ToString());
                        break;
                }

                GameObject newObj = Instantiate(Resources.Load(path) as GameObject);
                newObj.SetActive(false);
                newObj.transform.SetParent(newParent.transform);
                newObj.name = key.ToString();

                pool[key].Add(newObj.transform);
            }
        }

        // Special blocks get their own pools. CreateSpecialItemPool skips any type that a
        // spawnDatas entry has already pooled.
        for (int i = 0; i < levelData.specialBlockDatas.Length; i++)
        {
            CreateSpecialItemPool(levelData.specialBlockDatas[i].specialBlock, i);
        }

        // This requires that no spawnDatas entry created a ShiftyBlock pool, because
        // Dictionary.Add throws on a duplicate key.
        if (isEndless == true)
        {
            CreateShiftyBlockPool();
        }
    }

    /// <summary>
    /// The method converts the special type to its spawn type and returns early when that pool
    /// exists. Otherwise it loads the prefab once and makes 20 inactive instances. The prefab path
    /// uses the special enum's name, while the pool key and object names use the converted spawn
    /// type's name.
    /// </summary>
    void CreateSpecialItemPool(SpecialBlockType _specialBlock, int _index)
    {
        SpawnType key = ConvertSpecialTypeToSpawnType(_specialBlock);
        if (pool.ContainsKey(key))
        {
            return;
        }
        pool.Add(key, new List<Transform>());
        poolIndexer.Add(key, 0);

        GameObject newParent;
        newParent = new GameObject();
        newParent.transform.SetParent(transform);
        newParent.name = key.ToString();

        string path = string.Empty;
        path = string.Format("Blocks/{0}", levelData.specialBlockDatas[_index].specialBlock.ToString());
        Debug.Log("Loading " + path);

        GameObject temp = Resources.Load(path) as GameObject;
        for (int p = 0; p < 20; p++)
        {
            GameObject newObj = Instantiate(temp);
            newObj.SetActive(false);
            newObj.transform.SetParent(newParent.transform);
            newObj.name = key.ToString();

            pool[key].Add(newObj.transform);
        }
    }

    /// <summary>
    /// The queue is filled only on the first call and kept for later waves. For example, finalWave
    /// 10 and bossCount 3 give the waves 10, 9 and 8, which Shuffle then reorders.
    /// </summary>
    void InitializeBossQueue()
    {
        if (bossQueue.Count > 0)
        {
            return;
        }

        for (int i = 0; i < bossCount; i++)
        {
            bossQueue.Add(finalWave - i);
        }

        bossQueue.Shuffle();
    }

    /// <summary>
    /// The shifty pool holds 30 instances loaded from Blocks/ShiftyBlock. It is only created in
    /// endless modes.
    /// </summary>
    void CreateShiftyBlockPool()
    {
        SpawnType key = SpawnType.ShiftyBlock;
        pool.Add(key, new List<Transform>());
        poolIndexer.Add(key, 0);

        GameObject newParent;
        newParent = new GameObject();
        newParent.transform.SetParent(transform);
        newParent.name = key.ToString();
        string path = string.Empty;
        path = string.Format("Blocks/ShiftyBlock");
        Debug.Log("Loading " + path);

        GameObject temp = Resources.Load(path) as GameObject;
        for (int p = 0; p < 30; p++)
        {
            GameObject newObj = Instantiate(temp);
            newObj.SetActive(false);
            newObj.transform.SetParent(newParent.transform);
            newObj.name = key.ToString();
            pool[key].Add(newObj.transform);
        }
    }

    /// <summary>
    /// This resets every cell to empty. ClearLevel also calls it so the board forgets all occupants
    /// before they are despawned.
    /// </summary>
    public void InitializeAllCells()
    {
        cellOccupancy = new Transform[grid.GetLength(0), grid.GetLength(1)];
        for (int i = 0; i < grid.GetLength(0); i++)
        {
            for (int j = 0; j < grid.GetLength(1); j++)
            {
                cellOccupancy[i, j] = null;
            }
        }
    }

    /// <summary>
    /// Writes t into each cell of a gridSize block whose top-left corner is cellCoordinates. For
    /// example, a 2x2 object at (1,3) fills (1,3), (1,4), (2,3) and (2,4). The block is not
    /// bounds-checked, so callers must pass an anchor that fits. changeList false is used when an
    /// object already on the board is moved, so the lists get no duplicates. The anchor is stored
    /// on the CombatObject, and the cascade and shuffle routines read it back.
    /// </summary>
    public void AddCellOccupant(Transform t, CellCoordinates cellCoordinates, GridSize gridSize, BlockType blockType, bool changeList)
    {
        for (int i = 0; i < gridSize.row; i++)
        {
            for (int j = 0; j < gridSize.col; j++)
            {
                cellOccupancy[cellCoordinates.row + i, cellCoordinates.col + j] = t;
            }
        }

        if (changeList)
        {
            if (blockType == BlockType.ENEMY)
            {
                _enemyList.Add(t);
            }
            else if (blockType == BlockType.BLOCK)
            {
                blockList.Add(t);
            }
            else if (blockType == BlockType.SPECIAL)
            {
                specialBlockList.Add(t);
            }
            else if (blockType == BlockType.SHIFTY)
            {
                shiftyBlockList.Add(t);
            }
        }

        t.GetComponent<CombatObject>().coordinates = cellCoordinates;
    }

    /// <summary>
    /// The whole grid is scanned instead of using stored coordinates, so every cell holding t is
    /// cleared whatever its size. changeList false keeps the object in its category list during a
    /// move.
    /// </summary>
    public void RemoveCellOccupant(Transform t, BlockType blockType, bool changeList)
    {
        for (int i = 0; i < grid.GetLength(0); i++)
        {
            for (int j = 0; j < grid.GetLength(1); j++)
            {
                if (cellOccupancy[i, j] == t)
                {
                    cellOccupancy[i, j] = null;
                }
            }
        }

        if (changeList)
        {
            //Remove from character List

            if (blockType == BlockType.ENEMY)
            {
                _enemyList.Remove(t);
            }

            if (blockType == BlockType.BLOCK)
            {
                blockList.Remove(t);
            }

            if (blockType == BlockType.SPECIAL)
            {
                specialBlockList.Remove(t);
            }

            if (blockType == BlockType.SHIFTY)
            {
                shiftyBlockList.Remove(t);
            }
        }
    }

    /// <summary>
    /// Tries up to 1000 random anchors and accepts the first whose whole block is in bounds and
    /// empty. If none is found, it returns originalCell when one is given. Otherwise it returns the
    /// last anchor tried after despawning each occupant in the in-bounds part of that block, which
    /// forces room for the new object.
    /// </summary>
    public CellCoordinates GetRandomAvailableCell(GridSize gridSize, BlockType blockType, CellCoordinates? originalCell = null)
    {
        CellCoordinates coordinates;
        bool foundAvailableSpot = true;
        int tries = 0;

        do
        {
            tries++;

            foundAvailableSpot = true;

            switch (blockType)
            {
                case BlockType.ENEMY:

                    // Enemies never use row 0, where new cascade blocks enter. Random.Range
                    // excludes its upper int bound, so a 2x2 enemy gets a row from 1 to 4 and a
                    // column from 0 to 5.
                    if (gridSize.row == 1)
                    {
                        coordinates.row = Random.Range(1, 6);
                        coordinates.col = Random.Range(0, 7 - gridSize.col + 1);
                    }
                    else
                    {
                        coordinates.row = Random.Range(1, 6 - gridSize.row + 1);
                        coordinates.col = Random.Range(0, 7 - gridSize.col + 1);
                    }

                    break;
                // Other types draw from rows 0 to 5 and columns 0 to 6, and the bounds test below
                // rejects blocks that would overhang.
                case BlockType.BLOCK:
                    coordinates.row = Random.Range(0, 6);
                    coordinates.col = Random.Range(0, 7);
                    break;
                case BlockType.SPECIAL:
                    coordinates.row = Random.Range(0, 6);
                    coordinates.col = Random.Range(0, 7);
                    break;
                default:
                    coordinates.row = Random.Range(0, 6);
                    coordinates.col = Random.Range(0, 7);
                    break;
            }

            // The break leaves only the inner loop, but foundAvailableSpot stays false, so the
            // whole candidate is rejected anyway.
            for (int row = 0; row < gridSize.row; row++)
            {
                for (int col = 0; col < gridSize.col; col++)
                {
                    if (coordinates.row + row > 5 || coordinates.col + col > 6) // avoid grid out of bound
                    {
                        foundAvailableSpot = false;
                        break;
                    }

                    if (cellOccupancy[coordinates.row + row, coordinates.col + col] != null)
                    {
                        foundAvailableSpot = false;
                        break;
                    }
                }
            }

        } while (!foundAvailableSpot && tries < 1000);

        if (!foundAvailableSpot && originalCell != null)
        {
            coordinates = (CellCoordinates)originalCell;
        }
        else if (!foundAvailableSpot)
        {
            for (int row = 0; row < gridSize.row; row++)
            {
                for (int col = 0; col < gridSize.col; col++)
                {
                    if ((coordinates.row + row) <= 5 && (coordinates.col + col) <= 6)
                    {
                        Transform temp;
                        temp = cellOccupancy[coordinates.row + row, coordinates.col + col];
                        if (temp != null)
                        {
                            temp.GetComponent<TileCharacter>().Despawn();
                        }
                    }
                }
            }
        }
        return coordinates;
    }

    /// <summary>
    /// Unity's object-to-bool conversion treats a destroyed occupant as absent, so its cell reports
    /// as available.
    /// </summary>
    public bool GetCellAvailability(int _row, int _col)
    {
        if (cellOccupancy[_row, _col])
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Looks one row down in the same column. The original cell comes back when that row index is 8
    /// or the cell is taken. For example, (3,2) with (4,2) empty returns (4,2).
    /// </summary>
    public CellCoordinates GetAvailableCellBelow(CellCoordinates originalCell)
    {
        CellCoordinates coordinates;
        bool isCellAvailable = true;

        coordinates.col = originalCell.col;
        coordinates.row = originalCell.row + 1;

        if (coordinates.row == 8)
        {
            isCellAvailable = false;
        }
        else if (cellOccupancy[coordinates.row, coordinates.col] != null)
        {
            isCellAvailable = false;
        }

        if (!isCellAvailable)
        {
            coordinates = originalCell;
        }

        return coordinates;
    }

    /// <summary>
    /// Tries 20 random columns of row 0, where continue jumps straight to the loop test, then scans
    /// columns 0 to 6 in order. It returns false only when all seven top cells are taken, and
    /// coordinates then holds the last random try.
    /// </summary>
    public bool GetAvailableCellAtTopRow(out CellCoordinates coordinates)
    {
        bool isCellAvailable = true;

        int tries = 0;

        do
        {
            tries++;
            isCellAvailable = true;
            coordinates.row = 0;
            coordinates.col = Random.Range(0, 7);
            if (cellOccupancy[coordinates.row, coordinates.col] != null)
            {
                isCellAvailable = false;
                continue;
            }
        } while (!isCellAvailable && tries < 20);

        if (!isCellAvailable)
        {
            //iterate through each col and find available
            for (int i = 0; i < 7; i++)
            {
                if (GetCellAvailability(0, i))
                {
                    coordinates.row = 0;
                    coordinates.col = i;
                    isCellAvailable = true;
                    break;
                }
            }
        }

        return isCellAvailable;
    }

    public Vector3 GetCellPosition(CellCoordinates cellCoordinates)
    {
        // Returns the world position of the cell's transform. Objects are placed there directly or
        // lerped there.
        return grid[cellCoordinates.row, cellCoordinates.col].position;
    }

    [ContextMenu("Clear Level")]
    public void ClearLevel()
    {
        // Occupancy is reset first. Each list is walked from its end, so the loop stays valid if a
        // Despawn call removes that entry. The lists are then replaced with empty ones.
        InitializeAllCells();
        for (int i = _enemyList.Count - 1; i >= 0; i--)
        {
            _enemyList[i].GetComponent<Enemy>().Despawn();
        }

        for (int i = blockList.Count - 1; i >= 0; i--)
        {
            blockList[i].GetComponent<CombatCharacter>().Despawn();
        }

        for (int i = specialBlockList.Count - 1; i >= 0; i--)
        {
            specialBlockList[i].GetComponent<CombatCharacter>().Despawn();
        }

        for (int i = shiftyBlockList.Count - 1; i >= 0; i--)
        {
            shiftyBlockList[i].GetComponent<CombatCharacter>().Despawn();
        }

        _enemyList = new List<Transform>();
        blockList = new List<Transform>();
        specialBlockList = new List<Transform>();
        shiftyBlockList = new List<Transform>();
    }

    public Transform Spawn(SpawnType obj, BlockType type)
    {
        // The index is incremented before use, so a fresh pool of 20 hands out 1, 2 and so on up
        // to 19, then 0. An object is handed out again after Count further calls, whatever its
        // current state.
        poolIndexer[obj]++;
        poolIndexer[obj] = poolIndexer[obj] % pool[obj].Count;

        Transform t = pool[obj][poolIndexer[obj]].transform;
        t.gameObject.SetActive(true);
        return t;
    }

    /// <summary>
    /// Each generic block fades out, then the list is replaced, so later code sees no generic
    /// blocks.
    /// </summary>
    public void ClearGenericBlocks()
    {
        for (int i = blockList.Count - 1; i >= 0; i--)
        {
            blockList[i].GetComponent<CombatCharacter>().FadeOut();
        }

        blockList = new List<Transform>();
    }

    /// <summary>
    /// Frees the object's cells, removes it from its category list and deactivates it before
    /// notifying listeners. That way the cleared events see the updated counts. Only ENEMY and
    /// BLOCK raise events, and special or shifty objects raise none.
    /// </summary>
    public void Despawn(GameObject obj, BlockType blockType)
    {
        RemoveCellOccupant(obj.transform, blockType, true);

        obj.SetActive(false);

        switch (blockType)
        {
            case BlockType.ENEMY:
                if (OnEnemyDestroyed != null)
                {
                    OnEnemyDestroyed(obj);
                }

                if (_enemyList.Count == 0)
                {
                    if (OnEnemiesCleared != null)
                    {
                        OnEnemiesCleared();
                    }
                }
                break;
            case BlockType.BLOCK:
                if (OnBlockDestroyed != null)
                {
                    OnBlockDestroyed(obj);
                }

                if (blockList.Count == 0)
                {
                    if (OnBlocksCleared != null)
                    {
                        OnBlocksCleared();
                    }
                }
                break;
        }
    }

    //hmm not ideal, but to avoid triggering actions that shouldnt happen when enemy dies on hazard board.
    private void RemoveCharacter(GameObject obj, BlockType blockType)
    {
        // Performs the same cell and list removal as Despawn, followed by deactivation.
        RemoveCellOccupant(obj.transform, blockType, true);

        obj.SetActive(false);
    }

    /// <summary>
    /// The coroutine is started by name so that it can also be stopped by name.
    /// </summary>
    [ContextMenu("SpawnWave")]
    public void SpawnWave()
    {
        StartCoroutine("SpawnWaveRoutine");
    }

    IEnumerator SpawnWaveRoutine()
    {
        // Outside endless modes, the board is emptied before each wave. Endless modes keep what is
        // left and add shifty blocks instead.
        if (!isEndless)
        {
            ClearLevel();
        }

        if (isEndless)
        {
            if (isEndless)
            {
                SpawnShiftyBlock();
            }

            // The danger level rises on every wave except the first round.
            if (CombatManager.Instance.totalRounds != 1)
            {
                CombatManager.Instance.IncreaseDangerLevel();
            }

            InitializeBossQueue();
            int previousWave = currentWave;
            bool hasOtherWave;
            // Picks the wave to spawn and repeats the pick if it matches the previous wave, unless
            // only one wave can be picked. In Domination, a nonzero danger level that is a
            // multiple of bossEveryXWave takes the next boss wave from the queue. The mode test
            // comes first, so MobBoss never evaluates the modulo by its zero bossEveryXWave. For
            // example, finalWave 10 with bossCount 3 draws normal waves from 1 to 7.
            do
            {
                if ((levelData.gamePlayType == GamePlayType.DominationEndless) && (CombatManager.Instance.currentDangerLevel % bossEveryXWave == 0) && (CombatManager.Instance.currentDangerLevel != 0))
                {
                    currentWave = bossQueue[currentBossIndex % bossCount];
                    currentBossIndex++;
                    hasOtherWave = bossCount > 1;
                }
                else
                {
                    currentWave = Random.Range(1, finalWave - bossCount + 1);
                    hasOtherWave = finalWave - bossCount > 1;
                }
            }
            while (currentWave == previousWave && hasOtherWave);

        }



        // Waiting one frame lets the clearing and the wave choice settle before objects are
        // placed.
        yield return null;



        // Spawns every entry tagged with the current wave, quantity times each, waiting 0.1 s
        // between spawns. Each entry's level depends on starsAchieved.
        for (int i = 0; i < levelData.spawnDatas.Count; i++)
        {
            if (levelData.spawnDatas[i].wave == currentWave)
            {
                for (int q = 0; q < levelData.spawnDatas[i].quantity; q++)
                {
                    SpawnToGrid(levelData.spawnDatas[i].spawn, levelData.spawnDatas[i].blockType, levelData.spawnDatas[i].Level(levelData.starsAchieved));
                    yield return spawnTileInterval;
                }
            }
        }

        //SPECIAL BLOCK LOGIC 

        yield return waitBeforeSpecialBlockSpawn;

        // Each unit of a special block entry is an independent roll against specialBlockChances as
        // a percentage. For example, quantity 4 at 25 gives four separate 25% chances.
        for (int j = 0; j < levelData.specialBlockDatas.Length; j++)
        {
            SpawnType i = ConvertSpecialTypeToSpawnType(levelData.specialBlockDatas[j].specialBlock);
            for (int q = 0; q < levelData.specialBlockDatas[j].quantity; q++)
            {
                if (Random.Range(0f, 100f) < levelData.specialBlockDatas[j].specialBlockChances)
                {
                    SpawnToGrid(i, BlockType.SPECIAL, levelData.specialBlockDatas[j].Level(levelData.starsAchieved));
                }
            }


            //BUFF
            switch (i)
            {
                case SpawnType.BoomBlock:
                    if (AbilityManager.Instance.ExtraBoomBlockCheck())
                    {
                        SpawnToGrid(i, BlockType.SPECIAL, levelData.specialBlockDatas[j].Level(levelData.starsAchieved));
                    }
                    break;
                case SpawnType.BeamBlock:
                    if (AbilityManager.Instance.ExtraBoomBlockCheck())
                    {
                        SpawnToGrid(i, BlockType.SPECIAL, levelData.specialBlockDatas[j].Level(levelData.starsAchieved));
                    }
                    break;
                case SpawnType.HealthBlock:
                    if (AbilityManager.Instance.ExtraLifeBlockCheck())
                    {
                        SpawnToGrid(i, BlockType.SPECIAL, levelData.specialBlockDatas[j].Level(levelData.starsAchieved));
                    }
                    break;
                case SpawnType.ShiftyBlock:

                    break;
            }
        }

        // The player action is reported only when OnEnemiesSpawned has a subscriber.
        if (OnEnemiesSpawned != null)
        {
            OnEnemiesSpawned();
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnEnemiesSpawned);
        }

        StopCoroutine("SpawnWaveRoutine");
    }

    /// <summary>
    /// Takes a pooled object, places it at a random free cell and records it there, then sets its
    /// level. The object's own grid size decides how many cells it fills.
    /// </summary>
    void SpawnToGrid(SpawnType objectToSpawn, BlockType blockType, int _level)
    {
        Transform t = Spawn(objectToSpawn, blockType);

        GridSize gridSize = t.GetComponent<CombatObject>().GetGridSize();

        CellCoordinates cellCoordinates = GetRandomAvailableCell(gridSize, blockType);

        if (cellCoordinates.col == -1 && cellCoordinates.row == -1)
        {
            t.GetComponent<TileCharacter>().Despawn();
            return;
        }

        Vector3 newPosition = GetCellPosition(cellCoordinates);
        t.position = newPosition;


        AddCellOccupant(t, cellCoordinates, t.GetComponent<CombatObject>().GetGridSize(), blockType, true);

        // levelBalancing is added and the result is raised to at least 1. For example, 2 + (-3)
        // gives 1. Endless modes ignore this value and use their own formulas.
        int level = _level + GameConfig.Instance.levelBalancing;
        if (level <= 0)
        {
            level = 1;
        }

        switch (levelData.gamePlayType)
        {
            case GamePlayType.Random:
                t.GetComponent<TileCharacter>().InitializeStats(level: level);
                break;
            case GamePlayType.Cascade:
                t.GetComponent<TileCharacter>().InitializeStats(level: level);
                break;
            case GamePlayType.DominationEndless:
                if (blockType == BlockType.ENEMY)
                {
                    t.GetComponent<TileCharacter>().InitializeStats(level: GetEndlessEnemyLevel());
                }
                else
                {
                    t.GetComponent<TileCharacter>().InitializeStats(level: GetEndlessBlockLevel());
                }
                break;
            case GamePlayType.MobBossEndless:
                if (blockType == BlockType.ENEMY)
                {
                    t.GetComponent<TileCharacter>().InitializeStats(level: GetEndlessEnemyLevel());
                }
                else
                {
                    t.GetComponent<TileCharacter>().InitializeStats(level: GetEndlessBlockLevel());
                }
                break;
            default:
                Debug.LogError("Unhandled GamePlayType");
                t.GetComponent<TileCharacter>().InitializeStats(level: level); //default to whatever the level is.
                break;
        }
    }

    /// <summary>
    /// Averages the character levels of the three war pods not named DummyPod, rounding up.
    /// enemyStartLevel is added once for each step of 5 that the average exceeds. An average of 12
    /// passes the tests at 5 and 10, giving 2 × enemyStartLevel, while an average of exactly 10
    /// gives one step. The result is dangerLevel × enemyLevelScaling plus that bonus, so danger 3,
    /// scaling 2 and start 1 with an average of 12 yield 8.
    /// </summary>
    int GetEndlessEnemyLevel()
    {
        int averageAbilityLevel = 0;
        int combinedLevels = 0;
        int podCount = 0;

        for (int i = 0; i < 3; i++)
        {
            if (BattleTeamManager.Instance.warPods[i].name != "DummyPod")
            {
                podCount++;
                combinedLevels += BattleTeamManager.Instance.warPods[i].GetCharacterLevel();
            }
        }

        averageAbilityLevel = Mathf.CeilToInt((float)combinedLevels / (float)podCount);

        int mod = 0;
        int counter = enemyStartLevel;


        for (int i = 5; averageAbilityLevel > i; i += 5)
        {
            mod += counter;
        }

        return (CombatManager.Instance.currentDangerLevel * enemyLevelScaling) + mod;
    }

    /// <summary>
    /// Uses the same averaging and 5-level steps as GetEndlessEnemyLevel, but with blockStartLevel
    /// and blockLevelScaling.
    /// </summary>
    int GetEndlessBlockLevel()
    {
        int averageAbilityLevel = 0;
        int combinedLevels = 0;
        int podCount = 0;

        for (int i = 0; i < 3; i++)
        {
            if (BattleTeamManager.Instance.warPods[i].name != "DummyPod")
            {
                podCount++;
                combinedLevels += BattleTeamManager.Instance.warPods[i].GetCharacterLevel();
            }
        }

        averageAbilityLevel = Mathf.CeilToInt((float)combinedLevels / (float)podCount);

        int mod = 0;
        int counter = blockStartLevel;


        for (int i = 5; averageAbilityLevel > i; i += 5)
        {
            mod += counter;
        }

        return (CombatManager.Instance.currentDangerLevel * blockLevelScaling) + mod;
    }

    /// <summary>
    /// Random mode refills blocks, and its coroutine starts the round when done. The other modes
    /// start the round directly, but only once the player has taken a turn this wave. Cascade
    /// refills come from CascadeGenericBlocks instead.
    /// </summary>
    public void RespawnBlocks()
    {
        switch (levelData.gamePlayType)
        {
            case GamePlayType.Random:
                StartCoroutine("RespawnRandomBlocksRoutine");
                break;
            case GamePlayType.Cascade:
                if (CombatManager.Instance.totalPlayerTurnsTakenThisWave > 0)
                {
                    CombatManager.Instance.StartNewRound();
                }
                break;
            case GamePlayType.DominationEndless:
                if (CombatManager.Instance.totalPlayerTurnsTakenThisWave > 0)
                {
                    CombatManager.Instance.StartNewRound();
                }
                break;
            case GamePlayType.MobBossEndless:
                if (CombatManager.Instance.totalPlayerTurnsTakenThisWave > 0)
                {
                    CombatManager.Instance.StartNewRound();
                }
                break;
        }

    }

    /// <summary>
    /// The current blocks fade out and the list is emptied. One frame later, each BLOCK entry of
    /// the current wave is placed at random cells, with levels taken straight from the data and no
    /// levelBalancing. StartNewRound is called at the end, so the round begins only after the
    /// refill.
    /// </summary>
    IEnumerator RespawnRandomBlocksRoutine()
    {
        for (int i = blockList.Count - 1; i >= 0; i--)
        {
            blockList[i].GetComponent<CombatCharacter>().FadeOut();
        }

        blockList = new List<Transform>();

        yield return null;

        for (int i = 0; i < levelData.spawnDatas.Count; i++)
        {
            if (levelData.spawnDatas[i].wave == currentWave && levelData.spawnDatas[i].blockType == BlockType.BLOCK)
            {
                for (int q = 0; q < levelData.spawnDatas[i].quantity; q++)
                {
                    Transform t = Spawn(levelData.spawnDatas[i].spawn, levelData.spawnDatas[i].blockType);

                    GridSize gridSize = t.GetComponent<CombatObject>().GetGridSize();

                    CellCoordinates cellCoordinates = GetRandomAvailableCell(gridSize, levelData.spawnDatas[i].blockType);

                    if (cellCoordinates.col == -1 && cellCoordinates.row == -1)
                    {
                        t.GetComponent<TileCharacter>().Despawn();
                    }
                    else
                    {
                        Vector3 newPosition = GetCellPosition(cellCoordinates);
                        t.position = newPosition;

                        AddCellOccupant(t, cellCoordinates, t.GetComponent<CombatObject>().GetGridSize(), levelData.spawnDatas[i].blockType, true);

                        t.GetComponent<CombatCharacter>().InitializeStats(level: levelData.spawnDatas[i].Level(levelData.starsAchieved));

                        // The wait follows only successful placements.
                        yield return randomBlocksInterval;
                    }
                }
            }
        }


        CombatManager.Instance.StartNewRound();
        StopCoroutine("RespawnRandomBlocksRoutine");
    }

    /// <summary>
    /// This is a one-shot flag. The next CascadeGenericBlocks call clears it and skips that
    /// cascade.
    /// </summary>
    bool skipCascadeTurn = false;

    public void SkipCascadeTurn()
    {
        skipCascadeTurn = true;
    }

    /// <summary>
    /// Cascading runs only in Cascade and the two endless modes, and only after the player has
    /// taken at least one turn this wave.
    /// </summary>
    public void CascadeGenericBlocks()
    {
        if (levelData.gamePlayType == GamePlayType.Cascade ||
            levelData.gamePlayType == GamePlayType.DominationEndless ||
            (levelData.gamePlayType == GamePlayType.MobBossEndless ))
        {
            if (skipCascadeTurn)
            {
                skipCascadeTurn = false;
                return;
            }

            if (CombatManager.Instance.totalPlayerTurnsTakenThisWave > 0)
            {
                StartCoroutine("CascadeGenericBlocksRoutine");
            }
        }
    }

    /// <summary>
    /// Steps through the blocks in list order. A block already at row 7 explodes and stays put. Any
    /// other block moves one row down if that cell is free, otherwise it is re-recorded in place,
    /// then it lerps there. A block that has just reached row 7 charges, so it explodes on the next
    /// cascade. Moves use changeList false so that blockList does not change while it is iterated.
    /// </summary>
    IEnumerator CascadeGenericBlocksRoutine()
    {
        Debug.Log("Cascading");
        for (int i = 0; i < blockList.Count; i++)
        {
            CombatObject _co = blockList[i].GetComponent<CombatObject>();
            if (_co.coordinates.row == 7)
            {
                blockList[i].GetComponent<Block>().HostileExplosion();
                continue;
            }

            GridSize gridSize = _co.GetGridSize();

            CellCoordinates coordinates = GetAvailableCellBelow(_co.coordinates);

            RemoveCellOccupant(blockList[i], BlockType.BLOCK, false);

            AddCellOccupant(blockList[i], coordinates, gridSize, BlockType.BLOCK, false);

            _co.LerpToPosition(GetCellPosition(coordinates), 3f);

            yield return cascadeInterval;

            if (_co.coordinates.row == 7)
            {
                blockList[i].GetComponent<Block>().Charge();
            }
        }


        // The top-row refill starts only after every block has moved, so new blocks land in cells
        // that have just been freed.
        StartCoroutine("RespawnCascadeBlocksRoutine");
        StopCoroutine("CascadeGenericBlocksRoutine");
    }

    IEnumerator RespawnCascadeBlocksRoutine()
    {
        // Random.Range with ints excludes its maximum, so min 2 and max 5 produce 2 to 4 new
        // blocks.
        int blockCount = UnityEngine.Random.Range(levelData.minCascadeBlockSpawn, levelData.maxCascadeBlockSpawn);
        List<ColorBlockType> colorBlockList = new List<ColorBlockType>();
        List<int> levelList = new List<int>();
        // colorBlockList and levelList are filled in parallel from the current wave's BLOCK
        // entries, so one random index picks both a color and its level. With no such entries,
        // nothing spawns.
        for (int i = 0; i < levelData.spawnDatas.Count; i++)
        {
            if (levelData.spawnDatas[i].wave == currentWave && levelData.spawnDatas[i].blockType == BlockType.BLOCK)
            {
                colorBlockList.Add(levelData.spawnDatas[i].colorBlockList);
                levelList.Add(levelData.spawnDatas[i].Level(levelData.starsAchieved));
            }
        }

        yield return null;


        for (int i = 0; i < blockCount; i++)
        {
            if (colorBlockList.Count == 0)
            {
                continue;
            }

            int randomBlockType = UnityEngine.Random.Range(0, colorBlockList.Count);

            SpawnType blockToCreate = SpawnType.RedBlock;

            switch (colorBlockList[randomBlockType])
            {
                case ColorBlockType.RedBlock:
                    blockToCreate = SpawnType.RedBlock;
                    break;
                case ColorBlockType.GreenBlock:
                    blockToCreate = SpawnType.GreenBlock;
                    break;
                case ColorBlockType.BlueBlock:
                    blockToCreate = SpawnType.BlueBlock;
                    break;
                case ColorBlockType.YellowBlock:
                    blockToCreate = SpawnType.YellowBlock;
                    break;
                case ColorBlockType.PurpleBlock:
                    blockToCreate = SpawnType.PurpleBlock;
                    break;
            }

            CellCoordinates availableCell;
            // A block is skipped when all seven top-row cells are taken, so fewer than blockCount
            // may appear.
            if (!GetAvailableCellAtTopRow(out availableCell))
            {
                continue;
            }

            Transform t = Spawn(blockToCreate, BlockType.BLOCK);

            Vector3 newPosition = GetCellPosition(availableCell);
            t.position = newPosition;

            AddCellOccupant(t, availableCell, t.GetComponent<CombatObject>().GetGridSize(), BlockType.BLOCK, true);

            // Endless modes level the block by formula, and other modes use the chosen entry's
            // level.
            if (isEndless)
            {
                t.GetComponent<CombatCharacter>().InitializeStats(level: GetEndlessBlockLevel());
            }
            else
            {
                t.GetComponent<CombatCharacter>().InitializeStats(level: levelList[randomBlockType]);
            }
        }

        StopCoroutine("RespawnCascadeBlocksRoutine");
    }

    /// <summary>
    /// Places two or three 1x1 shifty blocks at random cells. They come from the ShiftyBlock pool
    /// but are recorded as SHIFTY, so they go into shiftyBlockList. Their level uses the endless
    /// block formula.
    /// </summary>
    void SpawnShiftyBlock()
    {
        int _amt = Random.Range(2, 4);
        for (int i = 0; i < _amt; i++)
        {
            GridSize _gridSize = new GridSize(1, 1);
            CellCoordinates cellCoordinates = GetRandomAvailableCell(_gridSize, BlockType.SHIFTY);
            if (cellCoordinates.col == -1 && cellCoordinates.row == -1)
            {
                continue;
            }


            Transform t = Spawn(SpawnType.ShiftyBlock, BlockType.BLOCK);

            Vector3 newPosition = GetCellPosition(cellCoordinates);
            t.position = newPosition;


            AddCellOccupant(t, cellCoordinates, t.GetComponent<CombatObject>().GetGridSize(), BlockType.SHIFTY, true);

            t.GetComponent<CombatCharacter>().InitializeStats(level: GetEndlessBlockLevel());
        }
    }

    /// <summary>
    /// In Random mode the generic blocks fade out first. The coroutine then repositions the
    /// enemies.
    /// </summary>
    public void ShuffleEnemies()
    {
        if (levelData.gamePlayType == GamePlayType.Random)
        {
            ClearGenericBlocks();
        }

        StartCoroutine("ShuffleEnemiesRoutine");
    }

    /// <summary>
    /// After 0.5 s, each enemy's own cells are freed before a new cell is picked. It can therefore
    /// land on or overlap its old spot, and it keeps its old anchor when 1000 tries fail. The moves
    /// do not change _enemyList. After a short delay, RespawnBlocks refills blocks or starts the
    /// next round.
    /// </summary>
    IEnumerator ShuffleEnemiesRoutine()
    {
        yield return enemyShuffleDelay;

        for (int i = 0; i < _enemyList.Count; i++)
        {
            GridSize gridSize = _enemyList[i].GetComponent<CombatObject>().GetGridSize();

            CellCoordinates oldCoordinates = _enemyList[i].GetComponent<CombatObject>().coordinates;

            RemoveCellOccupant(_enemyList[i], BlockType.ENEMY, false);

            CellCoordinates newCoordinates = GetRandomAvailableCell(gridSize, BlockType.ENEMY, oldCoordinates);

            if (newCoordinates.col == -1 && newCoordinates.row == -1)
            {
                continue;
            }

            AddCellOccupant(_enemyList[i], newCoordinates, gridSize, BlockType.ENEMY, false);

            _enemyList[i].GetComponent<CombatObject>().LerpToPosition(GetCellPosition(newCoordinates), 1.6f);

            yield return enemyShuffleInterval;
        }

        yield return startRoundDelay;

        RespawnBlocks();
        StopCoroutine("ShuffleEnemiesRoutine");
    }

    /// <summary>
    /// Advances the wave. Up to finalWave the next wave is announced, and the final wave outside
    /// endless modes gets the boss announcement. Past finalWave the level ends. OnWaveEnded fires
    /// in every case.
    /// </summary>
    public void EndWave()
    {
        currentWave++;

        if (currentWave <= finalWave)
        {
            if (currentWave == finalWave && !isEndless)
            {
                WaveAnnouncerManager.Instance.ShowBossAnnouncement();
            }
            else
            {
                WaveAnnouncerManager.Instance.ShowNextWaveAnnouncement(currentWave, finalWave);
            }
        }
        else
        {
            Debug.Log("No more waves. Show endgame.");
            EndLevel();
        }


        if (OnWaveEnded != null)
        {
            OnWaveEnded();
        }
    }


    void EndLevel()
    {
        Debug.Log("Level is Over. Call End Game Menu now.");
        // Shows the victory screen.
        EndGameManager.Instance.ShowVictory();
    }

    public int GetCurrentWave()
    {
        return currentWave;
    }

    public int GetFinalWave()
    {
        return finalWave;
    }
    /// <summary>
    /// Builds a new list of CombatCharacter components on each access. Changing that list leaves
    /// _enemyList untouched, and iterating it is not disturbed by removals from _enemyList.
    /// </summary>
    public List<CombatCharacter> enemyList
    {
        get
        {
            List<CombatCharacter> _temp = new List<CombatCharacter>(0);
            for (int i = 0; i < _enemyList.Count; i++)
            {
                _temp.Add(_enemyList[i].GetComponent<CombatCharacter>());
            }

            return _temp;
        }
    }


    /// <summary>
    /// Returns null if there is no enemy
    /// </summary>
    /// <returns>Randomly chosen enemy from the enemy list</returns>
    public CombatCharacter GetRandomEnemyFromList()
    {
        // Picks uniformly among the tracked enemies.
        if (_enemyList.Count > 0)
        {
            int rand = Random.Range(0, _enemyList.Count);
            return _enemyList[rand].GetComponent<CombatCharacter>();
        }

        return null;
    }

    /// <summary>
    /// This returns the live list. ClearLevel and other methods replace it, so a reference held by
    /// a caller can go stale.
    /// </summary>
    public List<Transform> GetBlockList()
    {
        return blockList;
    }

    /// <summary>
    /// Finds t's row from the last matching cell in scan order, or row 0 when t is not on the
    /// board. It returns every other occupied cell of that row. A wide object shows up once per
    /// cell, so row [A, t, empty, B, B] yields A, B, B.
    /// </summary>
    public List<Transform> GetBlocksFromSameRow(Transform t)
    {
        int row = 0;


        for (int i = 0; i < grid.GetLength(0); i++)
        {
            for (int j = 0; j < grid.GetLength(1); j++)
            {
                if (cellOccupancy[i, j] == t)
                {
                    row = i;
                }
            }
        }

        Debug.Log("Beam Row : " + row);

        List<Transform> _tempList = new List<Transform>();

        for (int j = 0; j < grid.GetLength(1); j++)
        {
            if ((cellOccupancy[row, j] != null) && (cellOccupancy[row, j] != t))
            {
                _tempList.Add(cellOccupancy[row, j]);
            }
        }

        return _tempList;
    }
    public Transform GetRandomBlockFromList()
    {
        // Returns null when no generic blocks remain.
        Transform _temp = null;
        if (blockList.Count > 0)
        {
            _temp = blockList[Random.Range(0, blockList.Count)];
        }

        return _temp;

    }

    /// <summary>
    /// Maps each special type to the spawn type of the same name. An unlisted value logs an error
    /// and falls back to HealthBlock.
    /// </summary>
    SpawnType ConvertSpecialTypeToSpawnType(SpecialBlockType s)
    {
        SpawnType temp = SpawnType.HealthBlock;

        switch (s)
        {
            case SpecialBlockType.BoomBlock:
                temp = SpawnType.BoomBlock;
                break;
            case SpecialBlockType.HealthBlock:
                temp = SpawnType.HealthBlock;
                break;
            case SpecialBlockType.EnergyBlock:
                temp = SpawnType.EnergyBlock;
                break;
            case SpecialBlockType.BeamBlock:
                temp = SpawnType.BeamBlock;
                break;
            case SpecialBlockType.PrismBlock:
                temp = SpawnType.PrismBlock;
                break;
            case SpecialBlockType.GooeyBlock:
                temp = SpawnType.GooeyBlock;
                break;
            case SpecialBlockType.HorcruxBlock:
                temp = SpawnType.HorcruxBlock;
                break;
            default:
                Debug.LogError("UNDEFINED");
                break;
        }
        return temp;

    }

    /// <summary>
    /// Each enemy is destroyed from the copied list built by enemyList, and then the current turn
    /// ends.
    /// </summary>
    public void DestroyAllEnemies()
    {
        foreach (CombatCharacter c in enemyList)
        {
            c.Destroy();
        }

        CombatManager.Instance.EndTurn();
    }
}
