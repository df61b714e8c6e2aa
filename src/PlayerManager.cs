using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Drives the player on foot: stick movement and stamina, building and mission triggers, package
/// pickup, the garage car prompts, and indoor combat (firing, reloading, lock-on and weapon
/// switching). Weapon numbers 1-4 are pistols, 5-8 rifles and 9-12 shotguns throughout.
/// </summary>
public class PlayerManager : MonoBehaviour
{

    public GameManager GM;

    [HideInInspector] public bool CanEnterExitBuilding = true;
    [HideInInspector] public bool PlayingEnterExitCarAnimation = false;
    [HideInInspector] public List<GameObject> PlayerCars = new List<GameObject>();
    

    public int OwnedCar;                                        // What player car the player currently owns
    public int PlayerMovementMode = 1;
    public int Player_SkillPoints = 0;

    public int Player_Aiming;                                   // Current skill value    
    public int Player_Stamina;
    public int Player_Health;
    public int Player_Experience = 0;
    public int Player_Level;

    public int PlayerHealth;                                    // Health of the player
    //-----------

    public int EquippedWeapon = 1;

    public GameObject Pistol1, Pistol2, Pistol3, Pistol4;       // The different weapons
    public GameObject Rifle1, Rifle2, Rifle3, Rifle4;           // ,,      ,,
    public GameObject Shotgun1, Shotgun2, Shotgun3, Shotgun4;   // ,,      ,,

    [HideInInspector] public GameObject MuzzleFlash;            // Muzzle flash will be switched depending on weapon equipped
    public float Lh, Lv, Rh, Rv;                                // To control the player character with the on-screen joysticks

    public int WeaponDamage = 1, WeaponClipSize = 7, WeaponAccuracy = 1, PistolAmmo = 0, RifleAmmo = 0, ShotgunAmmo = 0, BodyArmor = 0, WeaponPrice = 0;
    public float WeaponDelay = 0.2f;                            // How quickly the player is allowed to fire
    public int TimesToShootPerSalvo = 1;
    public int BulletsPerShot = 1;                              // For shotgun, more than 1 per shot
    public int AmmoInClip = 7;
    public float MoveSpeed = 6f;
    public int RayDistance = 50;
    private bool WeaponReadyToFire =  true;                     // To make sure the player can only fire every WeaponDelay / sec
    public int CurrentClipSize;                                 // Current ammo in the clip for reloading while shooting
    public GameObject TargetCursor;

    [HideInInspector] public BuildingScript CurrentBuilding;
    private float EnterExitBuildingTimer = 0f;
    [HideInInspector] public float JoystickSpeed;

    public ThirdPersonCharacter TPC;                            // Control the animations of the player
    public ThirdPersonUserControl TPU;

    public UILabel AmmoInClipLabel, AmmoInInventoryLabel;       // For clip and inventory related info
    public UILabel healthLabel, armorLabel;                     // Show health and player armor related info

    public UISlider UIS;                                        // For the stamina slider graphics
    // (variables) for fading the stamina bar (in and out) (part 1) and the values
    public bool FadeInStaminaBar = false;
    public float TotalStamina;
    private Color SliderColor;
    public UISprite SliderFG, SliderBG;

    private float CheckCombatModeTimer = 0f;                    // Used for checking if enemy can see the player

    public bool LockOnTarget = false;
    [HideInInspector] public int CurrentLockedEnemy = 0;        // Which enemy is the player lockong on to/ focused
    private bool FireWhenReady = false;                         // False means player is not currently firing
    private Vector3 FirePoint;                                  // Where should the player's bullets be aimed towards

    private float WeaponDelayTimer = 0f;                        // Used for the weapondelay 
    private int TimesFiredInSalvo = 0;                                // To track how many times a player has fired per action (rapid fire weapons)
    public bool Reloading = false;                               // For tracking if player is currently reloading

    private bool BuildingWaitToMove = false;
    private float ResetCameraToBackTimer = 0f;
    private bool ResetCameraToBack = false;
    private int SkipTargetLockFrame = 0;
    private float GetMissionTimer = 0f;
    private bool EnteredMissionArea = false;
    private float StaminaUsed = 0f;
    private float Stamina = 0f;                                 // To determine how long a player can run
    public bool PlayerTired = false;                            // Set when the player ran out of stamina and can't run
    public float CheckEstateTimer = 0f;                         // to update the residents left inside
    private Color TempC;
    private bool FinishShootoutMission = false;
    private float ShootoutFinishTimer = 0f;                     // To make sure player sees the victory message for the last gang member
    // ---------------------------------------------------------


    // Use this for initialization
    void Start ()
    {
        // Takes the Standard Assets character components from the player object. Most of this
        // script needs TPC's animator.
        TPC = GM.PlayerCharacter.GetComponent<ThirdPersonCharacter>();
        TPU = GM.PlayerCharacter.GetComponent<ThirdPersonUserControl>();
    }

    public void SetPlayerVars()
    {
        // Stamina drains by Time.deltaTime while running, so it is measured in seconds. For
        // example, Player_Stamina 5 gives 50 seconds of running from a full bar.
        TotalStamina = Player_Stamina * 10;                    // Used for running and stamina
        // Starts the bar full. UpdateAnimator divides by TotalStamina, so this must run before any
        // movement.
        Stamina = TotalStamina;
    }

    // Update is called once per frame   ---   !!!
    void Update ()
    {
        // If all gangsters killed then finish mission
        if (FinishShootoutMission)
        {
            // Gives a 2-second pause after the last gangster dies before controls come back and
            // the mission closes.
            ShootoutFinishTimer += Time.deltaTime;
            if (ShootoutFinishTimer > 2f)
            {
                ShootoutFinishTimer = 0f;
                FinishShootoutMission = false;

                GM.WalkingControls.SetActive(true);
                TurnOffCombatMode();
                Debug.Log("All Gangsters defeated");

                // If on a shootout mission then finish mission
                if (GM.HasMission)
                {
                    if (GM.CurrentMissionType == 3)
                    {
                        GM.FinishMission();

                        if (GM.BuildingTakeOver)
                        {
                            // Owner 1 is the player, the same value the trigger code checks to
                            // decide whether entering a building starts a takeover shootout.
                            CurrentBuilding.ChangeOwner(1);
                            GM.BuildingTakeOver = false;
                        }
                    }
                }

                GM.SetAnimations();
            }
        }



        //-------------------------
        CheckEstateTimer += Time.deltaTime;
        // The estate items are checked every 2 seconds instead of every frame.
        if (CheckEstateTimer > 2)
        {
            CheckEstateTimer = 0;
            GM.REM.CheckAllItems();
        }


        //------------------------------
        // To fade the stamina bar in and out depending on if player is running and out of stamina and filling up again
        if (FadeInStaminaBar)
        {
            TempC = SliderFG.color;
            TempC.a += 0.05f;
            if (TempC.a > 1f)
            {
                TempC.a = 1f;
            }
            SliderFG.color = TempC;
            SliderBG.color = TempC;
        }
        else
        {
            // This tests the alpha kept from the last frame. Once it reaches 0, the slider colors
            // are no longer read or written.
            if (TempC.a >= 0)
            {
                TempC = SliderFG.color;
                TempC.a -= 0.05f;
                if (TempC.a < 0)
                {
                    TempC.a = 0f;
                }
                SliderFG.color = TempC;
                SliderBG.color = TempC;
            }
        }

        // To stop the player from running if out of stamina and still at 0
        if (PlayerTired)
        {
            // Running is only allowed again after 5 seconds of stamina have built up, not as soon
            // as stamina is above zero.
            if (Stamina > 5)
            {
                PlayerTired = false;
            }
        }

        //-----------------------------
        // To make sure player doesnt accidentally leave/skip an area and then not be able to enter when going back
        if (EnteredMissionArea)
        {
            GetMissionTimer += Time.deltaTime;
            // Blocks the same mission trigger from firing again for 2 seconds after it starts a
            // mission.
            if (GetMissionTimer > 2)
            {
                GetMissionTimer = 0;
                EnteredMissionArea = false;
            }
        }

        // Timer for being able to enter and exit buildings, to make sure player doesnt enter and leave immediately causing errors
        if (!CanEnterExitBuilding)
        {
            EnterExitBuildingTimer += Time.deltaTime;

            // When time has passed for the player to be outside
            if (EnterExitBuildingTimer > 1)
            {
                BuildingWaitToMove = false;
            }

            // Reset building enter/exit variables
            if (EnterExitBuildingTimer > 3)
            {
                EnterExitBuildingTimer = 0;
                CanEnterExitBuilding = true;
            }
        }


        //------------------------------------
        // In this case, waypoints mean the player is in the houses of condemned estate (like a map), any movement except analog will stop the player
        // and go back to the street
        if (TPU.WalkingWaypoints)
        {
            // Any left-stick input cancels walking along the waypoints and hands the camera back
            // to following the player.
            if (Lh != 0 || Lv != 0)
            {
                TPU.WalkingWaypoints = false;
                TPU.PlayerWaypoints.Clear();

                GM.SetCamera(1);
                GM.GameCamera.FollowPlayer = true;
                GM.GameCamera.playerCar = GetComponent<Transform>();
                GM.GameCamera.playerRigid = GetComponent<Rigidbody>();
            }
        }

        // Movement is skipped entirely while a car animation plays, while walking the waypoints,
        // during the post-building delay, or while paused.
        if (!PlayingEnterExitCarAnimation && !TPU.WalkingWaypoints && !BuildingWaitToMove && !GM.Paused)
        {
            Move(new Vector2(Lh, Lv));
        }

        //--------------------------------------------
        // Normal player functions for combat mode and building combat
        if (GM.IsInsideBuilding && GM.CombatMode)
        {
            healthLabel.text = PlayerHealth.ToString();                                         // UILabel that will tell the player their health
            armorLabel.text = BodyArmor.ToString();                                             // Uilabel that tell the player their status on armor

            if (LockOnTarget)                                                                   // When LockOnTarget has been triggered
            {
                // Turns toward the locked enemy. This needs CurrentLockedEnemy to be a valid index
                // whenever LockOnTarget is true.
                Quaternion _Rotation = Quaternion.LookRotation(CurrentBuilding.EnemyGangsters[CurrentLockedEnemy].transform.position - transform.position);
                // Clearing x and z keeps only the turn around the vertical axis, so the player
                // stays upright.
                _Rotation.z = 0;
                _Rotation.x = 0;
                transform.rotation = Quaternion.Slerp(transform.rotation, _Rotation, Time.deltaTime * 4);

                // Also need to make sure the cursor doesnt go beneath the foot of the enemy
                Vector3 T = CurrentBuilding.EnemyGangsters[CurrentLockedEnemy].transform.position;
                // Aims the cursor 1.5 units above the enemy's position instead of at its feet.
                Vector3 ScreenPos = GM.GameCamera.GetComponent<Camera>().WorldToScreenPoint(new Vector3(T.x, T.y + 1.5f, T.z));
                // Screen pixels are shifted so the screen center becomes the origin, which is the
                // space used for the cursor's localPosition.
                TargetCursor.transform.localPosition = new Vector3(ScreenPos.x - (Screen.width / 2), ScreenPos.y - (Screen.height / 2), 0);
            }

            // For if player has fired via FireWeaponButton()
            if (FireWhenReady && WeaponReadyToFire && Reloading == false)
            {
                // Rapid-fire weapons keep firing on later frames until TimesToShootPerSalvo shots
                // are used. After that the counter resets and the trigger has to be pressed again.
                if (TimesFiredInSalvo < TimesToShootPerSalvo)                               // if player has not fired the max times allowed
                {
                    // Locks firing until WeaponDelay has passed, even when the clip turns out to
                    // be empty.
                    WeaponReadyToFire = false;                                              // stop player from firing

                    if (CurrentClipSize > 0)                                                // If there is ammo in the current clip/ sometimes the player will
                    {                                                                       // have an ammo count of 0
                        CurrentClipSize -= 1;                                               // remove 1 bullet from the clip
                        TimesFiredInSalvo += 1;                                             // increase the times fired by 1

                        // Each bullet of one shot uses a single round from the clip but gets its
                        // own random spread ray.
                        for (int i = 0; i < BulletsPerShot; i++)                            // create the specified number of bullets (eg, 1 for pistol, 3 for shotgun)
                        {
                            FireWeapon();
                        }

                        AmmoInClipLabel.text = CurrentClipSize.ToString();                  // Update UI for the # in the clip
                    }

                    // Check if clip is empty
                    if (CurrentClipSize <= 0)
                    {
                        // Do reload stuff here
                        Reloading = true;
                        FireWhenReady = false;
                        TimesFiredInSalvo = 0;

                        AmmoInClipLabel.text = "0";
                    }
                }
                else
                {
                    TimesFiredInSalvo = 0;
                    FireWhenReady = false;
                }

            } // end of is fireweaponready and weaponready

            //------------------------------------------
            // This is for reloading the player's weapon
            if (Reloading == true)
            {
                AmmoInClipLabel.text = "-";

                // WeaponDelayTimer is also used for the firing delay. The reload sound plays only
                // on the frame it is exactly zero, which is the first frame of the reload.
                if (WeaponDelayTimer == 0)
                {
                    GM.SM.PlayReloading();
                }

                WeaponDelayTimer += Time.deltaTime;
                // A reload always takes 1 second.
                if (WeaponDelayTimer > 1f)
                {
                    WeaponDelayTimer = 0f;
                    Reloading = false;

                    // If player has a pistol equipped
                    if (EquippedWeapon == 1 || EquippedWeapon == 2 ||
                        EquippedWeapon == 3 || EquippedWeapon == 4)
                    {
                        // For tutorial or else it will deplete ammo which is undesired
                        if (!GM.Tutorial)
                        {
                            // Takes a full clip if enough ammo is left, otherwise whatever
                            // remains. For example, 4 rounds with a clip size of 7 gives a clip of
                            // 4 and leaves 0.
                            if (PistolAmmo >= WeaponClipSize)                            // If the player has more ammo than it takes to
                            {                                                           // fill a clip
                                CurrentClipSize = WeaponClipSize;
                            }
                            else                                                        // If the player has less ammo than it takes to 
                            {                                                           // fill the clip
                                CurrentClipSize = PistolAmmo;
                            }
                            PistolAmmo -= CurrentClipSize;
                            AmmoInInventoryLabel.text = PistolAmmo.ToString();
                        }
                        else
                        {
                            if (PistolAmmo >= WeaponClipSize)                            // If the player has more ammo than it takes to
                            {                                                           // fill a clip
                                CurrentClipSize = WeaponClipSize;
                            }
                            else                                                        // If the player has less ammo than it takes to 
                            {                                                           // fill the clip
                                CurrentClipSize = PistolAmmo;
                            }

                            AmmoInInventoryLabel.text = PistolAmmo.ToString();
                        }
                    }

                    // If player has a rifle equipped
                    if (EquippedWeapon == 5 || EquippedWeapon == 6 ||
                        EquippedWeapon == 7 || EquippedWeapon == 8)
                    {
                        if (!GM.Tutorial)
                        {
                            if (RifleAmmo >= WeaponClipSize)
                            {
                                CurrentClipSize = WeaponClipSize;
                            }
                            else
                            {
                                CurrentClipSize = RifleAmmo;
                            }

                            RifleAmmo -= CurrentClipSize;
                            AmmoInInventoryLabel.text = RifleAmmo.ToString();
                        }
                        else
                        {
                            if (RifleAmmo >= WeaponClipSize)
                            {
                                CurrentClipSize = WeaponClipSize;
                            }
                            else
                            {
                                CurrentClipSize = RifleAmmo;
                            }

                            AmmoInInventoryLabel.text = RifleAmmo.ToString();
                        }
                    }

                    // If player has a shotgun equipped
                    if (EquippedWeapon == 9 || EquippedWeapon == 10 ||
                        EquippedWeapon == 11 || EquippedWeapon == 12)
                    {
                        if (!GM.Tutorial)
                        {
                            if (ShotgunAmmo >= WeaponClipSize)
                            {
                                CurrentClipSize = WeaponClipSize;
                            }
                            else
                            {
                                CurrentClipSize = ShotgunAmmo;
                            }

                            ShotgunAmmo -= CurrentClipSize;
                            AmmoInInventoryLabel.text = ShotgunAmmo.ToString();
                        }
                        else
                        {
                            if (ShotgunAmmo >= WeaponClipSize)
                            {
                                CurrentClipSize = WeaponClipSize;
                            }
                            else
                            {
                                CurrentClipSize = ShotgunAmmo;
                            }

                            AmmoInInventoryLabel.text = ShotgunAmmo.ToString();
                        }
                    }

                    AmmoInClipLabel.text = CurrentClipSize.ToString();
                    // Saves after each finished reload so ammo counts are stored.
                    GM.SAVE.SaveGame(false);
                }

                // Check if ammo empty
                if (EquippedWeapon == 1 || EquippedWeapon == 2 ||
                    EquippedWeapon == 3 || EquippedWeapon == 4)
                {
                    // Only when both the clip and the inventory are empty is the reload stopped
                    // and the out-of-ammo menu shown.
                    if (PistolAmmo <= 0 && CurrentClipSize <= 0)
                    {
                        Reloading = false;
                        WeaponDelayTimer = 0f;
                        GM.POPM.NewPopMenu(2, false, 4, "You ran out of ammo!\nWould you like to switch weapons or buy ammo?\nDecline to quit the mission.", null, false, string.Empty, string.Empty);
                    }
                }
                if (EquippedWeapon == 5 || EquippedWeapon == 6 ||
                         EquippedWeapon == 7 || EquippedWeapon == 8)
                {
                    if (RifleAmmo <= 0 && CurrentClipSize <= 0)
                    {
                        Reloading = false;
                        WeaponDelayTimer = 0f;
                        GM.POPM.NewPopMenu(2, false, 4, "You ran out of ammo!\nWould you like to switch weapons or buy ammo?\nDecline to quit the mission.", null, false, string.Empty, string.Empty);
                    }
                }
                if (EquippedWeapon == 9 || EquippedWeapon == 10 ||
                         EquippedWeapon == 11 || EquippedWeapon == 12)
                {
                    if (ShotgunAmmo <= 0 && CurrentClipSize <= 0)
                    {
                        Reloading = false;
                        WeaponDelayTimer = 0f;
                        GM.POPM.NewPopMenu(2, false, 4, "You ran out of ammo!\nWould you like to switch weapons or buy ammo?\nDecline to quit the mission.", null, false, string.Empty, string.Empty);
                    }
                }

            } // end of reload false [check if reload is true]

            // This is for weapondelay, stops the player from firing constantly
            if (WeaponReadyToFire == false)
            {
                // Counts up to WeaponDelay before another shot is allowed.
                WeaponDelayTimer += Time.deltaTime;
                if (WeaponDelayTimer > WeaponDelay)
                {
                    WeaponDelayTimer = 0f;
                    WeaponReadyToFire = true;
                }
            }

            // Check if player pressed space to switch target
            if (Input.GetKeyDown(KeyCode.Space))
            {
                SwitchTarget();
            }

            // Regularly checks which enemies can see the player, so the player
            // cant fire at an enemy that is behind a block
            CheckCombatModeTimer += Time.deltaTime;
            // Enemy line of sight is refreshed once per second, not every frame.
            if (CheckCombatModeTimer > 1f)
            {
                CheckCombatModeTimer = 0;
                CheckEnemyVisibility();
            }
        }

    } // end of update loop !!!

    public void SetCorrectYPosition()
    {
        // Pins the player to a fixed ground height of 0.11.
        transform.position = new Vector3(transform.position.x, 0.11f, transform.position.z);
    }
    
    /// <summary>
    /// Update calls this when Space is pressed. Locks on to the next enemy after the locked one
    /// that can see the player, going round the list.
    /// </summary>
    public void SwitchTarget()
    {
        for (int n = 1; n <= CurrentBuilding.EnemyGangsters.Count; n++)
        {
            int i = (CurrentLockedEnemy + n) % CurrentBuilding.EnemyGangsters.Count;
            if (CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().CanSeePlayer)
            {
                CurrentLockedEnemy = i;
                LockOnTarget = true;
                break;
            }
        }
    }

    // This is used to reset the variables and player when the player exits the building (combatmode)
    public void TurnOffCombatMode()
    {
        Lh = 0f;
        Lv = 0f;
        Rh = 0f;
        Rv = 0f;

        GM.CombatMode = false;

        TimesFiredInSalvo = 0;
        FireWhenReady = false;
    }

    public void FireWeapon()
    {
        MuzzleFlash.GetComponent<ParticleSystem>().Play();

        if (EquippedWeapon == 1)
        {
            GM.SM.PlayPistolSound();
        }

        if (EquippedWeapon == 2)
        {
            GM.SM.PlayPistolSound();
        }

        if (EquippedWeapon == 3)
        {
            GM.SM.PlayMagnumPistol();
        }

        if (EquippedWeapon == 4)
        {
            GM.SM.PlayMagnumPistol();
        }

        if (EquippedWeapon == 5)
        {
            GM.SM.PlayM1Carbine();
        }

        if (EquippedWeapon == 6)
        {
            GM.SM.PlayTommyGunSound();
        }

        if (EquippedWeapon == 7)
        {
            GM.SM.PlayTommyGunSound();
        }

        if (EquippedWeapon == 8)
        {
            GM.SM.PlayTommyGunSound();
        }

        if (EquippedWeapon == 9)
        {
            GM.SM.PlayShotgunSound();
        }

        if (EquippedWeapon == 10)
        {
            GM.SM.PlayShotgunSound();
        }

        if (EquippedWeapon == 11)
        {
            GM.SM.PlayShotgunSound();
        }

        if (EquippedWeapon == 12)
        {
            GM.SM.PlayShotgunSound();
        }
        
        Vector3 rayOrigin = transform.position;
        rayOrigin.y += 1;
        Vector3 offset = Random.insideUnitCircle * 1.0f;
        // Spread comes from a random sideways offset of up to 1 unit against a forward distance of
        // 8 + Player_Aiming + WeaponAccuracy. For example, aiming 2 and accuracy 1 give z = 11, so
        // a shot strays at most about atan(1/11), roughly 5 degrees, from straight ahead.
        offset.z = (8 + Player_Aiming + WeaponAccuracy);  // For the accuracy of the gun, higher values give less spread

        // The offset is normalized before being turned into world space, so only its direction
        // matters and RayDistance alone sets the range.
        offset = transform.TransformDirection(offset.normalized);
        Ray ray = new Ray(rayOrigin, offset);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, RayDistance))
        {
            if (hit.transform.tag == "EnemyGangster")
            {
                GM.SM.PlayBodyHit();
                GM.SpawnPooledImpactEffect(hit.point, rayOrigin, 4);

                EnemyGangster EG = hit.transform.gameObject.GetComponent<EnemyGangster>();
                // The kill is checked before Damage is applied, so this hit is known to be the
                // fatal one. The Dead flag keeps the gangster count from dropping twice for the
                // same enemy.
                if (EG.Health - WeaponDamage <= 0)
                {
                    if (!EG.Dead)
                    {
                        // Lock-on is cleared before the enemy is removed from the list, because
                        // CurrentLockedEnemy is an index into that list and would point at another
                        // enemy after the removal.
                        LockOnTarget = false;
                        TargetCursor.transform.position = new Vector3(-100, 0, 0);
                        GM.GangstersToKill -= 1;

                        // Removes the entry whose GangsterIndex matches the one that was hit, so
                        // the lock-on and visibility loops stop seeing the dead enemy.
                        for (int i = 0; i < CurrentBuilding.EnemyGangsters.Count; i++)
                        {
                            if (CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().GangsterIndex == EG.GangsterIndex)
                            {
                                CurrentBuilding.EnemyGangsters.RemoveAt(i);
                            }
                        }

                        if (GM.GangstersToKill <= 0)
                        {
                            // The mission is not finished here. Update waits 2 seconds first so
                            // the last kill and the XP label can be seen.
                            FinishShootoutMission = true;

                            GM.SpawnPooledTextLabel(GM.PlayerGameObject.transform.position, "+30XP", false, false);
                        }
                    }
                    
                }
                EG.Damage(WeaponDamage);
            }
            else if (hit.transform.name == "Wall")
            {
                GM.SM.PlayBulletImpactConcrete();
                GM.SpawnPooledImpactEffect(hit.point, rayOrigin, 1);
            }
            else if (hit.transform.name == "Wood")
            {
                GM.SM.PlayBulletImpactConcrete();
                GM.SpawnPooledImpactEffect(hit.point, rayOrigin, 8);
            }
            else if (hit.transform.name == "Metal")
            {
                GM.SM.PlayBulletImpactMetal();
                GM.SpawnPooledImpactEffect(hit.point, rayOrigin, 6);
            }
            else if (hit.transform.name == "Glass")
            {
                GM.SM.PlayBulletImpactGlass();
                GM.SpawnPooledImpactEffect(hit.point, rayOrigin, 6);
            }
        }
    }

    public void FireWeaponButton()
    {
        GM.SM.PlayClick();
        if (Reloading == false)
        {
            // The shot happens in the next Update, which applies the delay, clip and salvo rules.
            FireWhenReady = true;               // this tells the player that they are ready to fire, fire during update to make the player fire at the next update
        }
    }

    /// <summary>
    /// Firing is only armed if the ray from the screen hits something within 60 units. A miss
    /// leaves it disarmed.
    /// </summary>
    public void GetFirePoint()
    {
        Debug.Log("Get Fire Point [Screenpoint to ray]");

        FireWhenReady = false;

        RaycastHit hit;
        Ray ray = GM.GameCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, 60f))
        {
            Debug.Log("Received Fire Point [Screenpoint to ray]: " + hit.point);
            FirePoint = hit.point;
            FireWhenReady = true;
        }

    }

    /// <summary>
    /// Each enemy casts one ray straight ahead from 1 unit up. Only the first object hit counts, so
    /// anything in between blocks sight. If the ray hits nothing, CanSeePlayer keeps its old value.
    /// </summary>
    public void CheckEnemyVisibility()
    {
        for (int i = 0; i < CurrentBuilding.EnemyGangsters.Count; i++)
        {
            if (CurrentBuilding.EnemyGangsters[i] != null)
            {
                Vector3 rayOrigin = CurrentBuilding.EnemyGangsters[i].transform.position;
                rayOrigin.y += 1;
                Vector3 offset = CurrentBuilding.EnemyGangsters[i].transform.TransformDirection(Vector3.forward) * RayDistance;
                RaycastHit hit;
                Ray ray = new Ray(rayOrigin, offset);

                if (Physics.Raycast(ray, out hit, RayDistance))
                {
                    // The player is recognized by this object name, so renaming the player object
                    // breaks enemy sight.
                    if (hit.transform.name == "ThirdPersonController")
                    {
                        CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().CanSeePlayer = true;
                    }
                    else
                    {
                        CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().CanSeePlayer = false;
                    }
                }
            }
        }
    }

    public void Move(Vector2 move)
    {
        float AbsLh = 0f;
        float AbsLv = 0f;
        float AbsRh = 0f;
        float AbsRv = 0f;

        if (move.x != 0)
        {
            AbsLh = Mathf.Abs(move.x);
        }
        if (move.y != 0)
        {
            AbsLv = Mathf.Abs(move.y);
        }

        if (Rh != 0)
        {
            AbsRh = Mathf.Abs(Rh);
        }
        if (Rv != 0)
        {
            AbsRv = Mathf.Abs(Rv);
        }


        // Adds both stick axes, so a full diagonal push can give more than a full push along one
        // axis. Anything above 0.8 counts as running in UpdateAnimator.
        JoystickSpeed = Mathf.Abs(AbsLh + AbsLv);
        float RJoystickSpeed = Mathf.Abs(AbsRh + AbsRv);

        // Send to animator
        UpdateAnimator(move);

        Vector3 TempMove;
        if (GM.CombatMode)
        {
            // In combat the facing comes from the camera's rotation, not from the stick, so the
            // stick only strafes.
            TempMove = GM.GameCamera.transform.rotation * transform.up;
        }
        else
        {
            TempMove = new Vector3(move.x, 0f, move.y);
            TempMove = GM.GameCamera.transform.rotation * TempMove;
        }



        // Rotate the player if joystick movement received
        if (TempMove != Vector3.zero && LockOnTarget == false)
        {
            Quaternion _Rotation = Quaternion.LookRotation(TempMove);
            _Rotation.z = 0;
            _Rotation.x = 0;
            transform.rotation = Quaternion.Slerp(transform.rotation, _Rotation, Time.deltaTime * 4);
        }

        // Use for locking onto a target
        if (GM.CombatMode)
        {
            // Pushing the right stick past 0.9 releases the lock. -100 moves the cursor off
            // screen.
            if (RJoystickSpeed > 0.9f)
            {
                LockOnTarget = false;
                TargetCursor.transform.position = new Vector3(-100, 0, 0);
            }
            else
            {
                SkipTargetLockFrame++;
                // Only checks every few frames, while no enemy is locked, so SwitchTarget's choice holds.
                if (SkipTargetLockFrame > 5 && !LockOnTarget)
                {
                    SkipTargetLockFrame = 0;
                    for (int i = 0; i < CurrentBuilding.EnemyGangsters.Count; i++)
                    {

                        if (CurrentBuilding.EnemyGangsters[i].GetComponent<EnemyGangster>().CanSeePlayer == true)
                        {
                            Quaternion _Rotation = Quaternion.LookRotation(CurrentBuilding.EnemyGangsters[i].transform.position - transform.position);
                            _Rotation.z = 0;
                            _Rotation.x = 0;

                            if (Quaternion.Angle(transform.rotation, _Rotation) < 50f)
                            {
                                CurrentLockedEnemy = i;
                                LockOnTarget = true;
                                break;
                            }
                        }
                    }
                }

                // This is for if player loses track of enemy
                if (CurrentLockedEnemy < CurrentBuilding.EnemyGangsters.Count && CurrentBuilding.EnemyGangsters[CurrentLockedEnemy] != null)
                {
                    if (CurrentBuilding.EnemyGangsters[CurrentLockedEnemy].GetComponent<EnemyGangster>().CanSeePlayer == false) // Enemy not visible
                    {
                        LockOnTarget = false;
                        TargetCursor.transform.position = new Vector3(-100, 0, 0);
                    }
                }
            }
        }

        // Move
        if (!GM.CombatMode)
        {
            // Outside combat the player always walks forward along their facing. The stick only
            // steers.
            transform.Translate(Vector3.forward * (MoveSpeed * JoystickSpeed) * Time.deltaTime);
        }
        else
        {
            // In combat the stick moves the player in local axes, so they strafe while facing the
            // camera or target.
            transform.Translate(new Vector3(move.x, 0, move.y) * (MoveSpeed * JoystickSpeed) * Time.deltaTime);
        }


        // This is for camera rotating around the player
        // Only allowed when the R joystick is not used
        if (Rh != 0 || Rv != 0)
        {
           ResetCameraToBackTimer = 0f;
           GM.GameCamera.FollowPlayer = true;
        }
        // If R joystick not used and not in combat mode
        else if (!GM.CombatMode)
        {
            ResetCameraToBackTimer += Time.deltaTime;
            // After 3 seconds without right-stick use, following is off for half a second so the
            // camera can return behind the player, and then it resumes.
            if (ResetCameraToBackTimer > 3f)
            {
                GM.GameCamera.FollowPlayer = false;
                if (ResetCameraToBackTimer > 3.5f)
                {
                    ResetCameraToBackTimer = 0f;
                    GM.GameCamera.FollowPlayer = true;
                }
            }

        }
    }

    public void SetIdle()
    {
        if (GM.CombatMode && (EquippedWeapon == 1 || EquippedWeapon == 2 || EquippedWeapon == 3 || EquippedWeapon == 4))
        {
            TPC.m_Animator.SetBool("PistolIdle", true);
            GM.CombatControls.SetActive(true);
        }
        else if (GM.CombatMode && (EquippedWeapon == 5 || EquippedWeapon == 6 || EquippedWeapon == 7 || EquippedWeapon == 8))
        {
            TPC.m_Animator.SetBool("RifleIdle", true);
            GM.CombatControls.SetActive(true);
        }
        else if (GM.CombatMode && (EquippedWeapon == 9 || EquippedWeapon == 10 || EquippedWeapon == 11 || EquippedWeapon == 12))
        {
            TPC.m_Animator.SetBool("RifleIdle", true);
            GM.CombatControls.SetActive(true);
        }
        else
        {
            TPC.m_Animator.SetBool("Idle", true);
            GM.CombatControls.SetActive(false);
        }
    }

    // Update values for walking animations and stamina
    void UpdateAnimator(Vector3 move)
    {
        // Clears every animation flag first so that only the one set below is active.
        TurnOffAllAnimations();

        if (!GM.CombatMode)
        {
            if (JoystickSpeed == 0)
            {                
                // Not moving so play idle animation, and not running so regenerate stamina
                SetIdle();
                TPC.m_Animator.speed = 1f;

                // Stamina comes back at 1 per second while standing or walking, up to
                // TotalStamina.
                Stamina += Time.deltaTime;
                if (Stamina >= TotalStamina)
                {
                    Stamina = TotalStamina;
                }
                UIS.value = Stamina / TotalStamina;
                FadeInStaminaBar = false;
            }

            else if (!GM.IsInsideBuilding && !PlayerTired && JoystickSpeed > 0.8f)
            {
                // Runs only when the stick is actually moving. A tired player, or one inside a
                // building, falls through to the walk branch instead.
                if (move.y > 0 || move.y < 0 || move.x > 0 || move.x < 0)
                {              
                    // Pull joystick fully and player has stamina still and not in a building
                    TPC.m_Animator.SetBool("Run", true);
                    TPC.m_Animator.speed = 1f;
                    Stamina -= Time.deltaTime;
                    if (Stamina <= 0)
                    {
                        // The low-energy sound plays once, when the player first becomes tired.
                        if (!PlayerTired)
                        {
                            GM.SM.PlayLowEnergy();
                            PlayerTired = true;
                        }
                    }
                    UIS.value = Stamina / TotalStamina;
                    FadeInStaminaBar = true;
                }
            }
            else
            {              
                // Moving and walking so use walking speed instead and generate stamina again, regardless of what JoystickSpeed is
                if (move.y > 0 || move.y < 0 || move.x > 0 || move.x < 0)
                {
                    TPC.m_Animator.SetBool("Walk", true);
                    LimitPlayerSpeed(0.5f);

                    Stamina += Time.deltaTime;
                    if (Stamina >= TotalStamina)
                    {
                        Stamina = TotalStamina;
                    }
                    UIS.value = Stamina / TotalStamina;
                    FadeInStaminaBar = false;
                }
            }
            
        }
        else
        {
            if (JoystickSpeed == 0)
            {
                SetIdle();
                TPC.m_Animator.speed = 1f;
            }
            else if (move.x > 0 && move.y < 0.3f && move.y > -0.3)
            {
                // Strafe left
                if (GM.CombatMode && (EquippedWeapon == 1 || EquippedWeapon == 2 || EquippedWeapon == 3 || EquippedWeapon == 4))
                {
                    TPC.m_Animator.SetBool("PistolStrafeLeft", true);
                    LimitPlayerSpeed(3f);
                }
                else if (GM.CombatMode && (EquippedWeapon == 5 || EquippedWeapon == 6 || EquippedWeapon == 7 || EquippedWeapon == 8))
                {
                    TPC.m_Animator.SetBool("RifleStrafeLeft", true);
                    LimitPlayerSpeed(3f);
                }
                else if (GM.CombatMode && (EquippedWeapon == 9 || EquippedWeapon == 10 || EquippedWeapon == 11 || EquippedWeapon == 12))
                {
                    TPC.m_Animator.SetBool("RifleStrafeLeft", true);
                    LimitPlayerSpeed(3f);
                }

                TPC.m_Animator.speed = 1;
            }
            else if (move.x < 0 && move.y < 0.3f && move.y > -0.3)
            {
                // Strafe right
                if (GM.CombatMode && (EquippedWeapon == 1 || EquippedWeapon == 2 || EquippedWeapon == 3 || EquippedWeapon == 4))
                {
                    TPC.m_Animator.SetBool("PistolStrafeRight", true);
                    LimitPlayerSpeed(3f);
                }
                else if (GM.CombatMode && (EquippedWeapon == 5 || EquippedWeapon == 6 || EquippedWeapon == 7 || EquippedWeapon == 8))
                {
                    TPC.m_Animator.SetBool("RifleStrafeRight", true);
                    LimitPlayerSpeed(3f);
                }
                else if (GM.CombatMode && (EquippedWeapon == 9 || EquippedWeapon == 10 || EquippedWeapon == 11 || EquippedWeapon == 12))
                {
                    TPC.m_Animator.SetBool("RifleStrafeRight", true);
                    LimitPlayerSpeed(3f);
                }

                TPC.m_Animator.speed = 1;
            }
            else if (move.y > 0)
            {
                // Walk forwards
                if (GM.CombatMode && (EquippedWeapon == 1 || EquippedWeapon == 2 || EquippedWeapon == 3 || EquippedWeapon == 4))
                {
                    TPC.m_Animator.SetBool("PistolWalk", true);
                    LimitPlayerSpeed(3f);
                }
                else if (GM.CombatMode && (EquippedWeapon == 5 || EquippedWeapon == 6 || EquippedWeapon == 7 || EquippedWeapon == 8))
                {
                    TPC.m_Animator.SetBool("RifleWalk", true);
                    LimitPlayerSpeed(3f);
                }
                else if (GM.CombatMode && (EquippedWeapon == 9 || EquippedWeapon == 10 || EquippedWeapon == 11 || EquippedWeapon == 12))
                {
                    TPC.m_Animator.SetBool("RifleWalk", true);
                    LimitPlayerSpeed(3f);
                }

                TPC.m_Animator.speed = 1;
            }
            else if (move.y < 0)
            {
                // Walk backwards
                if (GM.CombatMode && (EquippedWeapon == 1 || EquippedWeapon == 2 || EquippedWeapon == 3 || EquippedWeapon == 4))
                {
                    TPC.m_Animator.SetBool("PistolWalkBackwards", true);
                }
                else if(GM.CombatMode && (EquippedWeapon == 5 || EquippedWeapon == 6 || EquippedWeapon == 7 || EquippedWeapon == 8))
                {
                    TPC.m_Animator.SetBool("RifleWalkBackwards", true);
                }
                else if (GM.CombatMode && (EquippedWeapon == 9 || EquippedWeapon == 10 || EquippedWeapon == 11 || EquippedWeapon == 12))
                {
                    TPC.m_Animator.SetBool("RifleWalkBackwards", true);
                }

                // Walking backwards is capped at a lower speed than the other combat moves.
                LimitPlayerSpeed(0.5f);
            }
        }
    }

    // For modifying the player animation speed
    private void LimitPlayerSpeed(float Speed)
    {
        // The stick speed is halved first and then capped. For example, 1.6 with a cap of 0.5
        // becomes 0.8 and then 0.5, and the animator plays at 0.7.
        JoystickSpeed *= 0.5f;
        if (JoystickSpeed > Speed)
        {
            JoystickSpeed = Speed;
        }

        // The animator speed is only changed when the cap is positive, and it gets 0.2 added so
        // slow stick input still animates visibly.
        if (Speed > 0)
        {
            TPC.m_Animator.speed = JoystickSpeed + 0.2f;
        }
    }
    
    public void AcceptEnterBuilding()
    {
        if (CurrentBuilding.BuildingType == 2)                                              // Garage entrance has different visuals
        {                                                                                   // So it has a different texture outside
            GM.EnterExitTexture.gameObject.SetActive(false);
        }

        CurrentBuilding.EnterBuilding(false);                                               // Enter the building as normal
        // Combat only applies while the player is inside a building.
        GM.IsInsideBuilding = true;                                                         // Indicator for combat versus normal mode
        BuildingWaitToMove = true;                                                          // Resets a delay before the player can move after entering a building
        // Starts the 3-second cooldown, so the exit trigger inside cannot fire right away.
        CanEnterExitBuilding = false;                                                       // To make sure player doesnt bounce in and out
    }

    // Pedestrians react when the player bumps into them
    void OnCollisionEnter(Collision other)
    {
        // Only pedestrians spawned from these six prefabs react, matched by their clone names.
        if (other.gameObject.name == "Pedestrian_1(Clone)" || other.gameObject.name == "Pedestrian_2(Clone)" || other.gameObject.name == "Pedestrian_3(Clone)" ||
            other.gameObject.name == "Pedestrian_4(Clone)" || other.gameObject.name == "Pedestrian_5(Clone)" || other.gameObject.name == "Pedestrian_6(Clone)")
        {
            AiPedestrianScript APS = other.gameObject.GetComponent<AiPedestrianScript>();
            if (!APS.Dead)
            {
                // The integer version of Random.Range excludes the upper bound, so this picks one
                // of the four lines.
                int RandomValue = Random.Range(0, 4);
                if (RandomValue == 0)
                {
                    GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Hey!", false, true);
                }
                if (RandomValue == 1)
                {
                    GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Watch it!", false, true);
                }
                if (RandomValue == 2)
                {
                    GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Watch out!", false, true);
                }
                if (RandomValue == 3)
                {
                    GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Look out!", false, true);
                }

                APS.CollisionDetected();
            }

        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // The garage only shows a prompt, and the player enters if they accept.
        if (other.name == "GarageEntrance" && CanEnterExitBuilding && !GM.Tutorial)
        {
            CurrentBuilding = other.GetComponent<BuildingScript>();
            GM.POPM.NewPopMenu(2, false, 10, "Do you want to enter the garage?\nIn the garage you can view all the cars.\nIf you buy a new car it will replace your current car.", null, false, string.Empty, string.Empty);
        }


        // Enter any building (any public inside building if mission not started)
        if (other.tag == "Building" && CanEnterExitBuilding && !GM.HasMission && !GM.Tutorial)
        {
            CurrentBuilding = other.GetComponent<BuildingScript>();

            // Check if player does not own this property 
            if (CurrentBuilding.OwnedBy != 1)
            {
                // do a shootout mission
                GM.BuildingTakeOver = true;
                GM.StartMission_Shootout();
            }
            else
            {
                AcceptEnterBuilding();
            }
        }

        if (other.name == "ExitBuildingArea" && CanEnterExitBuilding && !GM.HasMission)
        {
            ExitCurrentBuilding();
        }

        // Mission triggers are ignored while a mission is active or during the 2-second re-entry
        // block.
        if (other.name == "StartMission_StealCar" && !GM.HasMission && !EnteredMissionArea)
        {
            EnteredMissionArea = true;
            GM.StartMission_StealCar();
        }

        if (other.name == "StartMission_Package" && !GM.HasMission && !EnteredMissionArea)
        {
            EnteredMissionArea = true;
            GM.StartMission_Package();
        }

        if ((other.name == "StartMission_ShootoutRestaurant" || other.name == "StartMission_ShootoutBar") &&
            !GM.HasMission && !EnteredMissionArea)
        {
            EnteredMissionArea = true;
            GM.StartMission_Shootout();
        }

        if (GM.HasMission && !GM.HasPackage)
        {
            if (other.name == "Package_1(Clone)" || other.name == "Package_2(Clone)" ||
                other.name == "Package_3(Clone)" || other.name == "Package_4(Clone)" ||
                other.name == "Package_5(Clone)" || other.name == "Package_6(Clone)" ||
                other.name == "Package_7(Clone)" || other.name == "Package_8(Clone)" ||
                other.name == "Package_9(Clone)" || other.name == "Package_10(Clone)" ||
                other.name == "Package_11(Clone)" || other.name == "Package_12(Clone)"
                )
            {
                Destroy(other.gameObject);
                GM.PackageDeliverySpot.SetActive(false);
                // Picks a random delivery point from the whole array. The integer Random.Range
                // excludes the length, so the index is always valid.
                GM.PackageDeliverySpot = GM.PackageSpawnArray[Random.Range(0, GM.PackageSpawnArray.Length)];
                GM.PackageDeliverySpot.SetActive(true);
                GM.HasPackage = true;

                GM.POPM.NewPopMenu(2, true, 0, "Well done!\nYou got the package.\nNow deliver the package to get paid!", null, false, string.Empty, string.Empty);

                GM.AI.CheckMission();
            }
        }

        // Delivery only counts once a package is being carried.
        if (GM.HasMission && GM.HasPackage)
        {
            if (other.name == "PackageSpawn")                                                       // The point the player delivers the package to
            {
                GM.PackageDeliverySpot.SetActive(false);
                GM.FinishMission();
            }
        }

        // CHANGE FOR EACH NEW CAR

        if (other.name == "GarageBuyCar_1" && CanEnterExitBuilding)
        {
            if (OwnedCar != 1)
            {
                GM.POPM.NewPopMenu(2, false, 11, "Do you want to buy this car?\nIt costs $40", null, false, string.Empty, string.Empty);
            }
            // Blocks garage triggers for 3 seconds even when the car is already owned, so the
            // prompt does not repeat while the player stands in the trigger.
            CanEnterExitBuilding = false;
        }

        if (other.name == "GarageBuyCar_2" && CanEnterExitBuilding)
        {
            if (OwnedCar != 2)
            {
                GM.POPM.NewPopMenu(2, false, 12, "Do you want to buy this car?\nIt costs $60", null, false, string.Empty, string.Empty);
            }
            CanEnterExitBuilding = false;
        }

        if (other.name == "GarageBuyCar_3" && CanEnterExitBuilding)
        {
            if (OwnedCar != 3)
            {
                GM.POPM.NewPopMenu(2, false, 13, "Do you want to buy this car?\nIt costs $80", null, false, string.Empty, string.Empty);
            }
            CanEnterExitBuilding = false;
        }

        if (other.name == "GarageBuyCar_4" && CanEnterExitBuilding)
        {
            if (OwnedCar != 4)
            {
                GM.POPM.NewPopMenu(2, false, 14, "Do you want to buy this car?\nIt costs $120", null, false, string.Empty, string.Empty);
            }
            CanEnterExitBuilding = false;
        }

        if (other.name == "GarageBuyCar_5" && CanEnterExitBuilding)
        {
            if (OwnedCar != 5)
            {
                GM.POPM.NewPopMenu(2, false, 15, "Do you want to buy this car?\nIt costs $160", null, false, string.Empty, string.Empty);
            }
            CanEnterExitBuilding = false;
        }

        if (other.name == "GarageBuyCar_6" && CanEnterExitBuilding)
        {
            if (OwnedCar != 6)
            {
                GM.POPM.NewPopMenu(2, false, 16, "Do you want to buy this car?\nIt costs $220", null, false, string.Empty, string.Empty);
            }
            CanEnterExitBuilding = false;
        }

        if (other.name == "GarageBuyCar_7" && CanEnterExitBuilding)
        {
            if (OwnedCar != 7)
            {
                GM.POPM.NewPopMenu(2, false, 17, "Do you want to buy this car?\nIt costs $300", null, false, string.Empty, string.Empty);
            }
            CanEnterExitBuilding = false;
        }

        if (other.name == "GarageBuyCar_8" && CanEnterExitBuilding)
        {
            if (OwnedCar != 8)
            {
                GM.POPM.NewPopMenu(2, false, 18, "Do you want to buy this car?\nIt costs $400", null, false, string.Empty, string.Empty);
            }
            CanEnterExitBuilding = false;
        }

    }

    /// <summary>
    /// Mirrors AcceptEnterBuilding and also resets the visibility timer so the next combat starts a
    /// full check.
    /// </summary>
    public void ExitCurrentBuilding()
    {
        if (CurrentBuilding.BuildingType == 2)                                              // Garage entrance has different visuals
        {                                                                                   // So it has a different texture outside
            GM.EnterExitTexture.gameObject.SetActive(true);
        }

        CurrentBuilding.ExitBuilding();
        GM.IsInsideBuilding = false;
        BuildingWaitToMove = true;
        CheckCombatModeTimer = 0f;

        // Starts the same 3-second cooldown, so the building entrance outside is not triggered
        // right away.
        CanEnterExitBuilding = false;
    }

    // Resets animations
    public void TurnOffAllAnimations()
    {
        TPC.m_Animator.SetBool("Walk", false);
        TPC.m_Animator.SetBool("WalkBack", false);
        TPC.m_Animator.SetBool("Run", false);
        TPC.m_Animator.SetBool("TurnLeft", false);
        TPC.m_Animator.SetBool("TurnRight", false);
        TPC.m_Animator.SetBool("Die", false);

        TPC.m_Animator.SetBool("Idle", false);
        TPC.m_Animator.SetBool("PistolIdle", false);
        TPC.m_Animator.SetBool("PistolWalk", false);
        TPC.m_Animator.SetBool("PistolStrafeLeft", false);
        TPC.m_Animator.SetBool("PistolStrafeRight", false);
        TPC.m_Animator.SetBool("RifleIdle", false);
        TPC.m_Animator.SetBool("RifleWalk", false);
        TPC.m_Animator.SetBool("RifleStrafeLeft", false);
        TPC.m_Animator.SetBool("RifleStrafeRight", false);
        TPC.m_Animator.SetBool("EnterCar", false);
        TPC.m_Animator.SetBool("PistolWalkBackwards", false);
        TPC.m_Animator.SetBool("RifleWalkBackwards", false);
    }

    // For switching weapons, via paper doll GameMenu
    public void SwitchWeapon(int Weapon)
    {
        // Hides all twelve models and then shows one. Each weapon model needs a child named
        // MuzzleFlash for FireWeapon to work.
        Debug.Log("Switch weapon");

        Pistol1.SetActive(false);
        Pistol2.SetActive(false);
        Pistol3.SetActive(false);
        Pistol4.SetActive(false);

        Rifle1.SetActive(false);
        Rifle2.SetActive(false);
        Rifle3.SetActive(false);
        Rifle4.SetActive(false);

        Shotgun1.SetActive(false);
        Shotgun2.SetActive(false);
        Shotgun3.SetActive(false);
        Shotgun4.SetActive(false);


        if (Weapon == 1)
        {
            Pistol1.SetActive(true);
            MuzzleFlash = Pistol1.transform.Find("MuzzleFlash").gameObject;
        }
        if (Weapon == 2)
        {
            Pistol2.SetActive(true);
            MuzzleFlash = Pistol2.transform.Find("MuzzleFlash").gameObject;
        }
        if (Weapon == 3)
        {
            Pistol3.SetActive(true);
            MuzzleFlash = Pistol3.transform.Find("MuzzleFlash").gameObject;
        }
        if (Weapon == 4)
        {
            Pistol4.SetActive(true);
            MuzzleFlash = Pistol4.transform.Find("MuzzleFlash").gameObject;
        }

        if (Weapon == 5)
        {
            Rifle1.SetActive(true);
            MuzzleFlash = Rifle1.transform.Find("MuzzleFlash").gameObject;
        }
        if (Weapon == 6)
        {
            Rifle2.SetActive(true);
            MuzzleFlash = Rifle2.transform.Find("MuzzleFlash").gameObject;
        }
        if (Weapon == 7)
        {
            Rifle3.SetActive(true);
            MuzzleFlash = Rifle3.transform.Find("MuzzleFlash").gameObject;
        }
        if (Weapon == 8)
        {
            Rifle4.SetActive(true);
            MuzzleFlash = Rifle4.transform.Find("MuzzleFlash").gameObject;
        }

        if (Weapon == 9)
        {
            Shotgun1.SetActive(true);
            MuzzleFlash = Shotgun1.transform.Find("MuzzleFlash").gameObject;
        }
        if (Weapon == 10)
        {
            Shotgun2.SetActive(true);
            MuzzleFlash = Shotgun2.transform.Find("MuzzleFlash").gameObject;
        }
        if (Weapon == 11)
        {
            Shotgun3.SetActive(true);
            MuzzleFlash = Shotgun3.transform.Find("MuzzleFlash").gameObject;
        }
        if (Weapon == 12)
        {
            Shotgun4.SetActive(true);
            MuzzleFlash = Shotgun4.transform.Find("MuzzleFlash").gameObject;
        }

        // Equipping a weapon (0 only puts the weapon away) puts the current clip back into the ammo
        // of the weapon it came from and empties it, then gives the player the new weapon's figures.
        // Setting Reloading makes the next combat Update refill the clip for the new weapon.
        if (Weapon >= 1 && Weapon <= 12)
        {
            if (EquippedWeapon <= 4) { PistolAmmo += CurrentClipSize; }
            else if (EquippedWeapon <= 8) { RifleAmmo += CurrentClipSize; }
            else { ShotgunAmmo += CurrentClipSize; }
            CurrentClipSize = 0;
            GM.WI.SetWeaponInformation(Weapon, true);
            Reloading = true;
        }
    }

} // END OF PLAYERMANAGER.CS
