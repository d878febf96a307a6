/*
 * Builds an endless track ahead of the player's vehicle and keeps the score. Enabling spawns the
 * vehicle from Resources, lays two start blocks and registers with GameManager so the [Subscribe]
 * handlers get explosion and game-over messages. Each physics step updates the score and, while
 * the track's front edge is close enough, appends one block that blockSpawner picks and
 * GenerateBlock places from running totals. Blocks reach ShouldDestroyBlock through the static
 * _Instance. RestartGame banks the score, rebuilds the track and swaps in a new vehicle.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlocksManager : MonoBehaviour
{

    [Tooltip("Chứa các blocks")]
    [Header("General")]
    public GameObject Container;
    [Tooltip("Khi khoảng cách từ target đến hết vùng có map đã được tạo ra ở phía trước nhỏ hơn giới hạn này. Thì sinh ra block mới")]
    public float FrontDistanceLimit = 50.0f;
    [Tooltip("Khi khoảng cách từ target đến hết vùng có map đã được tạo ở phía sau lưng lớn hơn giới hạn này. Nó sẽ bị destroy.")]
    public float BackDistanceLimit = 20.0f;
    [Tooltip("Sinh map theo đối tượng")]
    public GameObject Target;
    [Tooltip("Block này luôn được khởi tạo đầu tiên khi Start")]
    [Header("Worlds")]
    [Space(1)]
    public GameObject StartBlock;

    [Tooltip("Block này luôn được khởi tạo khi reStart Save Me")]
    public GameObject RestartBlock;
    /// <summary>
    /// Z of the front edge of everything laid so far; GenerateBlock adds each block's Distance, and
    /// a reset puts it back to 0.
    /// </summary>
    private float allBlockDistance;
    private float allBlockHieght;


    public World[] Worlds;

    [Tooltip("When collision win birth cube")]
    [SerializeField]
    private GameObject prefabCube;

    [Header("Item and Object stacle")]
    public GameObject[] item;
    public GameObject[] objectObstacle;
    public GameObject ObstacleGrass;

    [Header("Phần trăm các đối tượng obstacle")]
    [Tooltip(" index = 0-coniferous, 1-cactus1, 2-cactus2, 3-smallStone, 4-thinStone, 5-tree1, 6-tree1s, 7-tree2a, 8-tree2b, 9-tree2c, 10-tree3, 11-tree3b")]
    public int[] percentLevel1;
    [Tooltip(" index = 0-coniferous, 1-cactus1, 2-cactus2, 3-smallStone, 4-thinStone, 5-tree1, 6-tree1s, 7-tree2a, 8-tree2b, 9-tree2c, 10-tree3, 11-tree3b")]
    public int[] percentLevel2;
    [Tooltip(" index = 0-coniferous, 1-cactus1, 2-cactus2, 3-smallStone, 4-thinStone, 5-tree1, 6-tree1s, 7-tree2a, 8-tree2b, 9-tree2c, 10-tree3, 11-tree3b")]
    public int[] percentLevel3;
    [Tooltip(" index = 0-coniferous, 1-cactus1, 2-cactus2, 3-smallStone, 4-thinStone, 5-tree1, 6-tree1s, 7-tree2a, 8-tree2b, 9-tree2c, 10-tree3, 11-tree3b")]
    public int[] percentLevel4;
    public GameObject jeepCar;

    private bool isOver = false;
    /// <summary>
    /// Vehicles spawned here; the oldest is destroyed once a new one is added, so only the newest
    /// stays.
    /// </summary>
    private List<GameObject> car = new List<GameObject>();
    [SerializeField]
    Material skybox;
    /// <summary>
    /// Score banked from vehicles that RestartGame replaced; FixedUpdate adds it to the current
    /// vehicle's score.
    /// </summary>
    public int DistanceCarSave = 0;

    /// <summary>
    /// Number of blocks chosen by GenerateWorld; blockSpawner uses it to pick the level and the
    /// slot within each group of three.
    /// </summary>
    private int count;
    /// <summary>
    /// Set by blockSpawner and read by the next GenerateBlock call, which turns the block 180
    /// degrees when true.
    /// </summary>
    private bool isRotate;
    private GameObject gBlockBefore;
    private bool isShield = false;
    /// <summary>
    /// Set in Awake; blocks dereference it when they are enabled, so it has to be set by then.
    /// </summary>
    public static BlocksManager _Instance = null;
    private void Awake()
    {
        _Instance = this;
    }
    void OnEnable()
    {
        DistanceCarSave = 0;
        count = 0;
        isOver = false;
        allBlockDistance = 0;
        allBlockHieght = 0;
        string pathVehicle = "Prefabs/" + GameData.Instance.CurrentTypeVehicle.ToString();
        GameObject vehicle = Instantiate((GameObject)Resources.Load(pathVehicle));
        
        if (vehicle == null)
        {
            return;
        }
        vehicle.transform.parent = ManagerStateGame.Instance.PlayScreen.transform;
        vehicle.transform.position = new Vector3(0, 10, 1);
        Transform camera = vehicle.transform.FindChild("Jeep").FindChild("Main Camera");
		camera.gameObject.AddComponent<Skybox> ().material = skybox;
        car.Add(vehicle);
        Target = vehicle.transform.FindChild("Jeep").gameObject;
        // This must follow both FindChild lookups. It moves the camera up to the vehicle root
        // beside Jeep, so the camera no longer follows Jeep's own transform.
        camera.parent = camera.parent.parent;
        if (car.Count > 1)
        {
            Destroy(car[0].gameObject);
            car.RemoveAt(0);
        }
        if (this.StartBlock != null)
        {
            // Start blocks are laid without touching count, so the first block blockSpawner picks
            // is still count 0.
            this.GenerateBlock(StartBlock);
            this.GenerateBlock(StartBlock);
        }

        GameManager.instance.register(this);
    }


    void OnDisable()
    {
        foreach (Transform child in Container.transform)
        {
            Destroy(child.gameObject);
        }
        
        PopupManagement.Instance.scratchScreen.SetActive(false);
        GameManager.instance.unregister(this);
    }
    [Subscribe]
    public void Explorer(ExplorerMsg msg)
    {
        prefabCube.Explorer(number: 20,pos:msg.Pos);
    }


    /// <summary>
    /// Keeps the score going: the old vehicle's z / 2, as the score counts it, is banked, the track
    /// is rebuilt from z 0, and a new vehicle replaces the old one.
    /// </summary>
    public void RestartGame()
    {
        DistanceCarSave += (int)(Target.transform.localPosition.z / 2);

        CLog.Log("Restart game , spawn new car, spawn new block");
        
        int childCount = Container.transform.childCount;
        foreach (Transform child in Container.transform)
        {            
            Destroy(child.gameObject);
        }
        // count falls by the number of removed blocks, start blocks included, and can go below
        // zero. blockSpawner then treats each pick as count 0 until the field climbs back.
        count -= childCount;
        allBlockDistance = 0;
        allBlockHieght = 0;
        // The new track starts again from z 0 with two start blocks, laid before the new vehicle
        // appears at (0, 10, 1).
        GenerateBlock(StartBlock); GenerateBlock(StartBlock);

        float lastPosition = Target.transform.localPosition.z;
        float lastHeight = RestartBlock.transform.position.y;
        string pathVehicle = "Prefabs/"+GameData.Instance.CurrentTypeVehicle.ToString() ;
        GameObject vehicle = Instantiate((GameObject)Resources.Load(pathVehicle));
        
        vehicle.transform.parent = ManagerStateGame.Instance.PlayScreen.transform;
        vehicle.transform.position = new Vector3(0, 10,1);
        car.Add(vehicle);

        Transform camera = vehicle.transform.FindChild("Jeep").FindChild("Main Camera");
		camera.gameObject.AddComponent<Skybox> ().material = skybox;
        Target = vehicle.transform.FindChild("Jeep").gameObject;

        Destroy(car[0].gameObject);
        car.RemoveAt(0);
        camera.parent = camera.parent.parent;
        isOver = false;
        PopupManagement.Instance.scratchScreen.SetActive(false);
    }
    /// <summary>
    /// Hàm này check xem Block có bị destroy hay không.
    /// Khi mà nó cách Target một đoạn lớn hơn xa. Thì trả về true.
    /// </summary>
    /// <param name="block"></param>
    /// <returns></returns>
    public static bool ShouldDestroyBlock(Block block)
    {
        if (_Instance != null)
        {
            // Target z minus the block's centre z, plus half its length. For example, target 100,
            // block centre 60 and Distance 20 give 50, which exceeds the default limit of 20.
            var distanceOffset = _Instance.Target.transform.position.z - block.transform.position.z + (block.Distance / 2);
            return distanceOffset > _Instance.BackDistanceLimit;
        }
        return false;
    }
    void GenerateWorld()
    {
        // Adds at most one block per physics step, and only from Worlds[0]. For example, a front
        // edge at 140 with the target at 95 leaves 45, which is within the default 50, so one
        // block is added.
        if (allBlockDistance - Target.transform.position.z <= FrontDistanceLimit)
        {
            GenerateWorld(Worlds[0]);
        }
    }
    void GenerateWorld(World world)
    {
        CLog.Log("Generte World With world parameter +  " + world);
        BlockSpawner blockSpawnerPrefabs = blockSpawner(count, world);


        GenerateBlock(blockSpawnerPrefabs.BlockPrefab);
        count++;
    }

    /// <summary>
    /// return BlockSpawner to generate
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    BlockSpawner blockSpawner(int count, World world)
    {
        BlockSpawner BlockSpawnerTrasfer = null;
        #region Map 9 blocks normal plan
        if (count < 0)
            count = 0;
        // count 0 to 8 uses Spawners, 9 to 26 SpawnersLevel2, 27 to 44 SpawnersLevel3, and 45 up
        // SpawnersLevel4. In each group of three, entry 3 comes first, then a random entry 0 to 2,
        // then a random entry from 4 up.
        if (0 <= count && count < 9)
        {
            // Only this slot can be turned: a coin flip sets isRotate for entry 3.
            if (count % 3 == 0)
            {
                int rad = UnityEngine.Random.Range(0, 2);
                isRotate = rad == 0;
                BlockSpawnerTrasfer = world.Spawners[3];
            }
            else if (count % 3 == 1)
            {
                isRotate = false;
                int randomBlockTrasfer = UnityEngine.Random.Range(0, 3);
                BlockSpawnerTrasfer = world.Spawners[randomBlockTrasfer];
            }
            else if (count % 3 == 2)
            {
                isRotate = false;
                // Integer Range excludes the maximum, so this picks index 4 to Length minus 1 and
                // needs at least five entries. For example, Length 7 gives 4, 5 or 6.
                int randomBlockTrasfer = UnityEngine.Random.Range(4, world.Spawners.Length);
                BlockSpawnerTrasfer = world.Spawners[randomBlockTrasfer];

            }

        }
        #endregion

        #region Cảnh đảo
        //Đảo
        else if (9 <= count && count < 27)
        {
            if (count % 3 == 0)
            {
                int rad = UnityEngine.Random.Range(0, 2);
                isRotate = rad == 0;
                BlockSpawnerTrasfer = world.SpawnersLevel2[3];
            }
            else if (count % 3 == 1)
            {
                isRotate = false;
                int randomBlockTrasfer = UnityEngine.Random.Range(0, 3);
                BlockSpawnerTrasfer = world.SpawnersLevel2[randomBlockTrasfer];
            }
            else if (count % 3 == 2)
            {
                isRotate = false;
                int randomBlockTrasfer = UnityEngine.Random.Range(4, world.SpawnersLevel2.Length);
                BlockSpawnerTrasfer = world.SpawnersLevel2[randomBlockTrasfer];

            }
        }
        #endregion 
        #region Cảnh hẻm núi
        else if (27 <= count && count < 45)
        {
            if (count % 3 == 0)
            {
                int rad = UnityEngine.Random.Range(0, 2);
                isRotate = rad == 0;
                BlockSpawnerTrasfer = world.SpawnersLevel3[3];
            }
            else if (count % 3 == 1)
            {
                isRotate = false;
                int randomBlockTrasfer = UnityEngine.Random.Range(0, 3);
                BlockSpawnerTrasfer = world.SpawnersLevel3[randomBlockTrasfer];
            }
            else if (count % 3 == 2)
            {
                isRotate = false;
                int randomBlockTrasfer = UnityEngine.Random.Range(4, world.SpawnersLevel3.Length);
                BlockSpawnerTrasfer = world.SpawnersLevel3[randomBlockTrasfer];

            }
        }
        #endregion
        #region Map hoa cao
        else if (45 <= count)
        {
            if (count % 3 == 0)
            {
                int rad = UnityEngine.Random.Range(0, 2);
                isRotate = rad == 0;
                BlockSpawnerTrasfer = world.SpawnersLevel4[3];
            }
            else if (count % 3 == 1)
            {
                isRotate = false;
                int randomBlockTrasfer = UnityEngine.Random.Range(0, 3);
                BlockSpawnerTrasfer = world.SpawnersLevel4[randomBlockTrasfer];
            }
            else if (count % 3 == 2)
            {
                isRotate = false;
                int randomBlockTrasfer = UnityEngine.Random.Range(4, world.SpawnersLevel4.Length);
                BlockSpawnerTrasfer = world.SpawnersLevel4[randomBlockTrasfer];

            }
        }
        #endregion
        return BlockSpawnerTrasfer;
    }


    /// <summary>
    /// A GameOverMsg freezes the score and the track until RestartGame clears the flag.
    /// </summary>
    [Subscribe]
    public void VehicleHit(GameOverMsg msg)
    {
        isOver = true;
    }



    void GenerateBlock(GameObject blockPrefab)
    {
        // The flag is whatever blockSpawner last set, and it is false before blockSpawner's first
        // call.
        var eulerAngles = isRotate ? new Vector3(0, 180, 0) : Vector3.zero;
        var blockGo = blockPrefab.Spawn(parent: Container.transform);
        blockGo.transform.rotation = Quaternion.Euler(eulerAngles);
        var block = blockGo.GetComponent<Block>();
        // Centres the block half its length past the front edge, so its back meets the previous
        // block. For example, a front at 40 and Distance 20 put it at z 50 and move the front to
        // 60. Heights stack the same way.
        blockGo.transform.position = new Vector3(0, allBlockHieght + block.Height / 2.0f, allBlockDistance + block.Distance / 2.0f);

        allBlockDistance += block.Distance;
        allBlockHieght += block.Height;
    }

    void FixedUpdate()
    {
        if (isOver)
        {
            return;
        }
        // Score is half the Jeep's z plus the banked score; for example, z 80 with 150 banked
        // gives 190.
        GameData.Instance.Score = (int)(Target.transform.position.z / 2) + DistanceCarSave;
        GenerateWorld();
    }

    public void StartGame()
    {
    }

}
