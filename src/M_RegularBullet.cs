/*
 * Hitscan bullet: Shoot casts one ray from the bullet's pose and, on a hit, runs impact effects,
 * sends TakeDamage to the hit object and pushes its rigidbody. hitInfo and isShoot are static, so
 * they hold the result of the most recent shot by any bullet. The bullet deactivates after every
 * shot so the spawner can reuse it.
 */
using UnityEngine;
using System;

public class M_RegularBullet : M_GenericBullet
{
    [Serializable]
    public class BulletInfo
    {
        public LayerMask layerMask;
        public float distance = 500;
        public float forceApplied = 3.5f;
    }

    public static RaycastHit hitInfo;
    Transform trans;
    GameObject obj;

    public BulletInfo bulletInfo = new BulletInfo();
    public O_HandleImpact handleImpact = new O_HandleImpact();
    public O_DamageObj damageInfo = new O_DamageObj();

    public static bool isShoot = false;

    void Awake()
    {
        trans = transform;
        obj = gameObject;
    }

    public override void Shoot()
    {
        // A miss clears hitInfo, so the mark of an earlier hit goes with it.
        isShoot = false;
        // The ray reaches at most distance units and tests only layers in layerMask.
        if (Physics.Raycast(new Ray(trans.position, trans.forward), out hitInfo, bulletInfo.distance, bulletInfo.layerMask))
        {
            try
            {
                // An exception in any hit step is swallowed, and isShoot then stays false.
                handleImpact.Impact(hitInfo);
                // DontRequireReceiver lets hits on objects with no TakeDamage handler pass
                // silently.
                hitInfo.transform.SendMessage("TakeDamage", damageInfo.SetObject(hitInfo, trans), SendMessageOptions.DontRequireReceiver);
                if (hitInfo.rigidbody != null)
                {
                    // The force is applied at the hit point, so off-centre hits also spin the
                    // body.
                    hitInfo.rigidbody.AddForceAtPosition(trans.TransformDirection(Vector3.forward) * bulletInfo.forceApplied, hitInfo.point);
                }
                isShoot = true;
            }
            catch { }
        }

        //Recycle
        obj.SetActive(false);
    }

    void ReachTarget()
    {
    }

    void TakeDamage(O_DamageObj damageObj)
    {
    }

    void OnDestroy()
    {
        S_ObjectSpawner<Transform>.ClearOutDictionary();
    }
}
