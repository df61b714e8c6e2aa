using UnityEngine;

/// <summary>
/// A gangster inside a building. In combat it turns to face the player and, while it can see the
/// player, fires every FireDelay seconds. Body armor takes a hit before health.
/// </summary>
public class EnemyGangster : MonoBehaviour
{

    public GameManager GM;

    public int Health = 3;                                      // Three shots of a damage 1 pistol
    public int HitDamage = 10;                                  // Taken off the player per hit
    public float FireDelay = 2f;                                // Seconds between shots
    [HideInInspector] public bool Dead;
    [HideInInspector] public int GangsterIndex;                 // Index in the building's Gangsters, kept when the list shrinks
    [HideInInspector] public bool CanSeePlayer;                 // Set by PlayerManager.CheckEnemyVisibility
    [HideInInspector] public int FullHealth;                    // Health restored for each shootout
    private float FireTimer = 0f;

    void Awake()
    {
        FullHealth = Health;
    }

    void Update()
    {
        if (GM.CombatMode && !GM.Paused)
        {
            // Turns about Y only
            Vector3 P = GM.PlayerCharacter.transform.position;
            transform.LookAt(new Vector3(P.x, transform.position.y, P.z));

            if (CanSeePlayer)
            {
                FireTimer += Time.deltaTime;
                if (FireTimer > FireDelay)
                {
                    FireTimer = 0f;
                    FireAtPlayer();
                }
            }
        }
    }

    void FireAtPlayer()
    {
        GM.SM.PlayPistolSound();

        GM.PM.BodyArmor -= HitDamage;
        if (GM.PM.BodyArmor < 0)
        {
            GM.PM.PlayerHealth += GM.PM.BodyArmor;              // What the armor did not take
            GM.PM.BodyArmor = 0;
        }

        // Player dead: PopMenu case 8 offers the revive (case 9) or fails the shootout
        if (GM.PM.PlayerHealth <= 0 && !GM.POPM.PopOpen)
        {
            GM.PM.PlayerHealth = 0;
            GM.SM.PlayDeath();
            GM.POPM.NewPopMenu(2, false, 8, "You died!\nAccept to see the revive offer, Decline to quit the mission.", null);
        }
    }

    public void Damage(int Amount)
    {
        Health -= Amount;
        if (Health <= 0)
        {
            Dead = true;
            gameObject.SetActive(false);                        // Out of the fight, shots no longer hit it
        }
    }
}
