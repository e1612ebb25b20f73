/*
 * Sets up a mission scene and keeps traffic flowing through it. Awake instantiates the level
 * prefab from Resources using the active city, mission group and mission ids from LevelsManager.
 * It then finds the tagged spawn, traffic and player-position objects and moves the player onto
 * PlayerPos. Start schedules two cars every 2 seconds and an airplane every 7 seconds, and each
 * spawned object gets a carmovement component.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	private GameObject[] SpawnPoints;
    public GameObject[] InitialSpawnPoints;
	private GameObject[] Targets;
	private GameObject Player;
    private GameObject PlayerPos; 

	public Material[]Materials;
	private Material[] CitizenMaterials;

    //trafikte araç spawnlanma yeri
	public GameObject trafficstart;
	public GameObject trafficfinish;
    public GameObject trafficstart2;
	public GameObject trafficfinish2;
    public GameObject[] Cars;
    

	private void Awake(){
		LevelsManager lvlmgr = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<LevelsManager>();
		// The level is instantiated before the tag lookups below so that they can find the objects
		// it adds to the scene.
		Instantiate (Resources.Load ("Levels/" + lvlmgr.ActiveCity.Id + "/" + lvlmgr.ActiveMissionGroup.Id + "/" + lvlmgr.ActiveMission.Id) as GameObject);
		SpawnPoints = GameObject.FindGameObjectsWithTag ("Spawn");
        Player = GameObject.FindGameObjectWithTag("Player");

        //multical veya ortam hareketi buradan sağlanıyor
        PlayerPos = GameObject.FindGameObjectWithTag("PlayerPos");
        trafficstart = GameObject.FindGameObjectWithTag ("trafficstart");
        trafficfinish = GameObject.FindGameObjectWithTag("trafficfinish");
        trafficstart2 = GameObject.FindGameObjectWithTag ("trafficstart2");
        trafficfinish2 = GameObject.FindGameObjectWithTag("trafficfinish2");

        Player.transform.position = PlayerPos.transform.position;
        Player.transform.rotation = PlayerPos.transform.rotation;

        InitialSpawnPoints = GameObject.FindGameObjectsWithTag("InitialS");
        
	}

	private void Start () {
        // Both schedules begin 2 seconds in. InvokeRepeating follows scaled time, so spawning
        // pauses while timeScale is 0.
        InvokeRepeating("instantiatecar", 2.0f, 2f);
        InvokeRepeating("instantiateairplane", 2.0f, 7f);
		Targets = GameObject.FindGameObjectsWithTag ("TargetData");
	}

    //trafikte gelen arabalar spawn edilme yeri
	public void instantiatecar(){
		// Integer Random.Range(0, 7) picks indices 0 to 6, and the airplane uses index 7, so Cars
		// needs at least 8 entries. The second car spawns at trafficstart2, turned 180 degrees
		// about the y axis.
		GameObject carobj = Instantiate (Cars [Random.Range (0, 7)], new Vector3 (trafficstart.gameObject.transform.position.x, trafficstart.gameObject.transform.position.y, trafficstart.gameObject.transform.position.z), Quaternion.identity);
        carobj.gameObject.AddComponent<carmovement>();

        GameObject carobj2 = Instantiate (Cars [Random.Range (0, 7)], new Vector3 (trafficstart2.gameObject.transform.position.x, trafficstart2.gameObject.transform.position.y, trafficstart2.gameObject.transform.position.z), Quaternion.Euler(0,180,0));
        carobj2.gameObject.AddComponent<carmovement>();
    }


        //rastgele uçak spawn etmek için 
        public void instantiateairplane(){
            // Random.Range(0, 2) returns 0 or 1, so each route is picked about half the time. Each
            // route uses a fixed height and z, with x set 70 units past its traffic start.
            if(Random.Range(0,2) == 1){
                GameObject airplaneobj = Instantiate (Cars [7], new Vector3 (trafficstart.gameObject.transform.position.x + 70.0f, 70, -50), Quaternion.Euler(-90,180,-25));
                airplaneobj.gameObject.AddComponent<carmovement>();
            }else{
                GameObject airplaneobj = Instantiate (Cars [7], new Vector3 (trafficstart2.gameObject.transform.position.x + 70.0f, 85, 250), Quaternion.Euler(-90,0,25));
                airplaneobj.gameObject.AddComponent<carmovement>();
            }
           
        }

	private void Spawn(){
	}
    

	private void CreateCitizen(Vector3 pos){
	}

	private void Update () {
    
	}
}
