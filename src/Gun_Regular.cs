/*
 * Runs one hitscan weapon and its ammo state, driven by FPS_Weapons through four delegates (Fire,
 * ShowWeapon, HideWeapon, Reload) set in Awake. The canFire flag gates firing and reloading: it
 * turns true only when an Invoke timed by an animation's length completes, and show, hide and
 * reload clear it. Each of these cancels any pending Invoke first, so only the latest transition
 * can finish. Shots spawn pooled bullets at the camera and update the ammo text.
 */
using UnityEngine;
using System;

public class Gun_Regular : MonoBehaviour
{
    [Serializable]
    public class WeaponInfo
    {
        [HideInInspector]
        public float fireCounter = 0;
        public int bulletCounter = 0;
        public float fireRate = 0.2F;
        public int bulletsPerMag = 65;
        public int bulletsTotal = 350;
        public Transform bullet;
        public GameObject gunGraphic;
        public Transform muzzleFlash;
        public Transform muzzleObj;
        public Transform camObj;
        public TextMesh ammoCountTxt;
        public AudioClip reloadSFX;

        public Material crosshair;
        public GameObject crosshairObj;
    }

    Transform tBullTrans;

    public WeaponInfo weaponInfo = new WeaponInfo();

    public FPS_Weapons.Weapon weaponFPSObj = new FPS_Weapons.Weapon();
    public O_AnimationObj weaponAnimObj = new O_AnimationObj();
    public O_Spring.SimpleSpring simpleSpring = new O_Spring.SimpleSpring();
    
    /// <summary>
    /// Registers with FPS_Weapons and then deactivates, so the weapon starts hidden until
    /// ShowWeapon activates it.
    /// </summary>
    void Awake()
    {
        weaponFPSObj.Fire = InputFire;
        weaponFPSObj.ShowWeapon = ShowWeapon;
        weaponFPSObj.HideWeapon = HideWeapon;
        weaponFPSObj.Reload = Reload;

        weaponAnimObj.Init();
        simpleSpring.Init();
        
        FPS_Weapons.AddWeapon(weaponFPSObj);
        gameObject.SetActive(false);
    }

    void Update()
    {
        simpleSpring.FixPosition();
    }

    bool canFire = false;
    void InputFire()
    {
        // A shot needs three things: more than fireRate seconds since the last shot, canFire, and
        // a loaded round. bulletCounter starts at 0, so the first trigger pull after showing goes
        // to the reload branch instead.
        if (Time.time - weaponInfo.fireCounter > weaponInfo.fireRate && canFire && weaponInfo.bulletCounter > 0)
        {
            weaponInfo.fireCounter = Time.time;

            weaponAnimObj.InputName("Fire");
            FPS_Events.WeaponFire();

            try
            {
                // The round is spent before anything that can throw, so a logged exception still
                // uses it up.
                weaponInfo.bulletCounter--;
                if(weaponInfo.bullet != null)
                {
                    // The bullet spawns at the camera's pose, so its raycast in Shoot starts from
                    // the view.
                    tBullTrans = S_ObjectSpawner<Transform, M_GenericBullet>.SpawnObject(weaponInfo.bullet, weaponInfo.camObj.position, weaponInfo.camObj.rotation);
                    S_ObjectSpawner<Transform, M_GenericBullet>.GetSavedComp(tBullTrans).Shoot();
                }
                if (weaponInfo.muzzleFlash != null)
                {
                    tBullTrans = S_ObjectSpawner<Transform>.SpawnObject(weaponInfo.muzzleFlash, weaponInfo.muzzleObj.position, weaponInfo.muzzleObj.rotation);
                    // Parenting makes the flash follow the muzzle as the gun moves.
                    tBullTrans.parent = weaponInfo.muzzleObj;
                }

                weaponInfo.ammoCountTxt.text = "Bullets: " + weaponInfo.bulletCounter + "/" + weaponInfo.bulletsTotal;
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
        else if (weaponInfo.bulletCounter == 0 && weaponInfo.bulletsTotal != 0 && canFire)
        {
            Reload();
        }
    }

    void Reload()
    {
        if (canFire)
        {
            // Cancels any pending DoneShowingWeapon, so canFire can't turn true partway through
            // the reload.
            CancelInvoke();
            canFire = false;
            // InputName returns the delay in seconds, so DoneReloading runs when the reload
            // animation ends.
            Invoke("DoneReloading", weaponAnimObj.InputName("Reload"));

            audio.clip = weaponInfo.reloadSFX;
            // Plays the clip after a delay of 22050 samples.
            audio.Play(22050);
        }
    }

    void DoneReloading()
    {
        canFire = true;

        // This is the smaller of the magazine's free space and the reserve. With 65 per mag, 10
        // loaded and 350 in reserve: min(55, 350) = 55, which gives 65/295. With only 20 in
        // reserve it moves 20. If the magazine is already over capacity, the Max clamps the count
        // to 0.
        int tRequired = Mathf.Min(Mathf.Max(0, weaponInfo.bulletsPerMag - weaponInfo.bulletCounter), weaponInfo.bulletsTotal);
        weaponInfo.bulletCounter += tRequired;
        weaponInfo.bulletsTotal -= tRequired;
        weaponInfo.ammoCountTxt.text = "Bullets: " + weaponInfo.bulletCounter + "/" + weaponInfo.bulletsTotal;
    }

    void ShowWeapon()
    {
        CancelInvoke();
        gameObject.SetActive(true);
        canFire = false;
        Invoke("DoneShowingWeapon", weaponAnimObj.InputName("MoveIn"));
        weaponInfo.ammoCountTxt.text = "Bullets: " + weaponInfo.bulletCounter + "/" + weaponInfo.bulletsTotal;
        weaponInfo.crosshairObj.renderer.material = weaponInfo.crosshair;
    }

    void DoneShowingWeapon()
    {
        canFire = true;
    }

    void HideWeapon()
    {
        CancelInvoke();
        canFire = false;
        // Cancelling here drops a pending DoneReloading, so hiding mid-reload moves no ammo.
        Invoke("FinishedHiding", weaponAnimObj.InputName("MoveOut"));
    }

    void FinishedHiding()
    {
        // Deactivates first, so a switch to this same weapon shows it again rather than hiding it.
        gameObject.SetActive(false);
        FPS_Weapons.FinishedHiding();
    }

    void OnEnable()
    {
        weaponAnimObj.Enable();
        simpleSpring.Enable();
    }

    void OnDisable()
    {
        weaponAnimObj.Disable();
        simpleSpring.Disable();

        // Pending callbacks are dropped so none fires while the weapon is inactive.
        CancelInvoke();
    }
    
    void OnDestroy()
    {
        // Unregisters this weapon and clears the static spawner dictionaries for both type pairs
        // it spawned through.
        FPS_Weapons.RemoveWeapon(weaponFPSObj);

        S_ObjectSpawner<Transform, M_GenericBullet>.ClearOutDictionary();
        S_ObjectSpawner<Transform>.ClearOutDictionary();
    }
}
