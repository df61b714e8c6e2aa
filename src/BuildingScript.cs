using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On a building entrance (and the garage's). Takes the player in and out and, for a shootout,
/// readies this building's gangsters and starts combat mode.
/// </summary>
public class BuildingScript : MonoBehaviour
{

    public GameManager GM;

    public int BuildingType;                                    // 1, 3 and 4 are shootout buildings, 2 is the garage
    public int OwnedBy;                                         // 1 is the player
    public GameObject BuildingCarSpawnPosition;                 // Where a car bought inside is parked, null if none
    public GameObject InsideSpawn;                              // Where the player arrives inside
    public GameObject OutsideSpawn;                             // Where the player comes back out
    public GameObject[] Gangsters = new GameObject[0];          // This building's gangsters, hidden until a shootout
    [HideInInspector] public List<GameObject> EnemyGangsters = new List<GameObject>();

    // A building taken over stays the player's: the owner is kept under the building's name
    void Awake()
    {
        if (PlayerPrefs.HasKey("OwnedBy_" + name))
            OwnedBy = PlayerPrefs.GetInt("OwnedBy_" + name);
    }

    public void EnterBuilding(bool Shootout)
    {
        MovePlayer(InsideSpawn);
        GM.CloseMiniMap();
        GM.SetCamera(3);

        if (Shootout)
        {
            EnemyGangsters.Clear();
            for (int i = 0; i < Gangsters.Length; i++)
            {
                // Shown first, so the first time it wakes and stores its full health
                Gangsters[i].SetActive(true);
                EnemyGangster EG = Gangsters[i].GetComponent<EnemyGangster>();
                EG.Dead = false;
                EG.Health = EG.FullHealth;
                EG.GangsterIndex = i;
                EG.CanSeePlayer = false;
                EnemyGangsters.Add(Gangsters[i]);
            }
            GM.GangstersToKill = Gangsters.Length;
            GM.CombatMode = true;
            GM.PM.SetIdle();                                    // Shows the combat controls
        }
    }

    // Callers set GM.IsInsideBuilding themselves
    public void ExitBuilding()
    {
        MovePlayer(OutsideSpawn);
        GM.PM.TurnOffCombatMode();
        for (int i = 0; i < Gangsters.Length; i++)
        {
            Gangsters[i].SetActive(false);
        }
        EnemyGangsters.Clear();
        GM.SetCamera(1);
        GM.ShowMiniMap();
        GM.EnterExitTexture.gameObject.SetActive(true);
    }

    public void ChangeOwner(int Owner)
    {
        OwnedBy = Owner;
        PlayerPrefs.SetInt("OwnedBy_" + name, Owner);
    }

    void MovePlayer(GameObject Spawn)
    {
        GM.PlayerCharacter.transform.position = Spawn.transform.position;
        GM.PlayerCharacter.transform.rotation = Spawn.transform.rotation;
    }
}
