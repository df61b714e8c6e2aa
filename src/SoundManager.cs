/*
 * Plays all game audio through three AudioSource components on this object, taken in component
 * order: the first for effects, the second for footsteps and the third for looping music. Each
 * Play method fires its clip once and then sets the effects source's volume. Music is muted and
 * restarted rather than stopped.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {
	
	public AudioClip ClickSound;
	public AudioClip MusicSound;
	public AudioClip DeathSound;
	public AudioClip ReloadingSound;
	public AudioClip MagnumPistolSound;
	public AudioClip M1CarbineSound;
	public AudioClip PistolSound;
	public AudioClip ShotgunSound;
	public AudioClip TommyGunSound;
	public AudioClip BodyHitSound;
	public AudioClip CarHonkSound;
	public AudioClip BulletImpact_ConcreteSound;
	public AudioClip BulletImpact_GlassSound;
	public AudioClip BulletImpact_MetalSound;
	public AudioClip MissionFinishSound;
	public AudioClip EarnedMoneySound;
	public AudioClip EnterCarSound;
	public AudioClip FootStepsSound;
	public AudioClip LowEnergySound;
	public AudioClip LevelUpSound;
	public AudioClip BuyItemSound;
	public AudioClip EquipWeaponSound;
	
		private AudioSource AS;
		private AudioSource ASfootsteps;
		private AudioSource ASmusic;
		
		/// <summary>
		/// Starts true because Start begins the music; MusicSwitch reads it to choose between
		/// muting and restarting.
		/// </summary>
		private bool MusicPlaying = true;
		// Use this for initialization
	void Start () {
				// The object needs at least three AudioSources, or the index access throws. The
				// order of the components in the inspector decides which source plays what.
				AudioSource[] Sounds = GetComponents<AudioSource>();
				AS = Sounds[0];
				ASfootsteps = Sounds[1];
				ASmusic = Sounds[2];
				PlayMusic ();
	}
	
		
	public void PlayClick()
	{
		AS.PlayOneShot(ClickSound);
		AS.volume = 1.0f;
	}
	
		public void PlayMagnumPistol()
	{
		AS.PlayOneShot(MagnumPistolSound);
		AS.volume = 1.0f;
	}
	
		public void PlayPistolSound()
	{
		AS.PlayOneShot(PistolSound);
		AS.volume = 1.0f;
	}
	
	public void PlayTommyGunSound()
	{
		AS.PlayOneShot(TommyGunSound);
		AS.volume = 1.0f;
	}
	
	public void PlayShotgunSound()
	{
		AS.PlayOneShot(ShotgunSound);
		AS.volume = 1.0f;
	}
	
	public void PlayM1Carbine()
	{
		AS.PlayOneShot(M1CarbineSound);
				AS.volume = 1.0f;
	}
	public void PlayBodyHit()
	{
		AS.PlayOneShot(BodyHitSound);
				AS.volume = 1.0f;
	}
	
		public void PlayCarHonk()
	{
		AS.PlayOneShot(CarHonkSound);
				// Unlike the other methods, this one leaves the effects source at 0.2, and it
				// stays there until the next Play method sets it back to 1.0.
				AS.volume = 0.2f;
	}
		
		public void PlayBulletImpactConcrete()
	{
		AS.PlayOneShot(BulletImpact_ConcreteSound);
				AS.volume = 1.0f;
	}
		
		public void PlayBulletImpactGlass()
	{
		AS.PlayOneShot(BulletImpact_GlassSound);
				AS.volume = 1.0f;
	}
	
		public void PlayBulletImpactMetal()
	{
		AS.PlayOneShot(BulletImpact_MetalSound);
				AS.volume = 1.0f;
	}
	
		public void PlayMissionFinish()
	{
		AS.PlayOneShot(MissionFinishSound);
				AS.volume = 1.0f;
	}
	
	public void PlayEarnedMoney()
	{
		AS.PlayOneShot(EarnedMoneySound);
				AS.volume = 1.0f;
	}
	
	public void PlayEnterCar()
	{
		AS.PlayOneShot(EnterCarSound);
				AS.volume = 1.0f;
	}
	
	public void PlayFootSteps()
	{
				// Footsteps play on their own source; the volume line below changes the effects
				// source, not this one.
				ASfootsteps.PlayOneShot(FootStepsSound);
		AS.volume = 1.0f;
	}
	
	public void PlayLowEnergy()
	{
		AS.PlayOneShot(LowEnergySound);
				AS.volume = 1.0f;
	}
	
		public void PlayLevelUp()
	{
		AS.PlayOneShot(LevelUpSound);
				AS.volume = 1.0f;
	}
	
	public void PlayBuyItem()
	{
		AS.PlayOneShot(BuyItemSound);
				AS.volume = 1.0f;
	}
	
	public void PlayEquipWeapon()
	{
		AS.PlayOneShot(EquipWeaponSound);
				AS.volume = 1.0f;
	}
	
	public void PlayReloading()
	{
		AS.PlayOneShot(ReloadingSound);
				AS.volume = 1.0f;
	}
	
		public void PlayDeath(){
		AS.PlayOneShot(DeathSound);
		AS.volume = 1.0f;
	}
		
		public void PlayMusic(){
				Debug.Log("Starting Game music.");
				// Play restarts the clip from its beginning, so switching the music off and on
				// starts the track over.
				ASmusic.clip = MusicSound;
				ASmusic.loop = true;
				ASmusic.Play ();
				ASmusic.volume = 1.0f;
				MusicPlaying = true;
		}
		
		public void StopMusic(){
				// This only mutes: the track keeps looping silently and MusicPlaying is left as it
				// is. MusicSwitch is what clears the flag.
				ASmusic.volume = 0.0f;
		}
		
		public void MusicSwitch(){
				if(MusicPlaying==false){
						MusicPlaying = true;
						PlayMusic ();
				}else{
						MusicPlaying = false;
						StopMusic ();
				}
		}
		
}
