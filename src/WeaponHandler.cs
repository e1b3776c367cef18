/*
 * Fires weapons from pools of objects made once at startup: 40 bullets, 9 rockets and 9 muzzle
 * flashes. Each pool is reused round-robin through its own index. ShootProjectile is the entry
 * point: it shows a flash at the weapon's shoot origin, then launches pooled projectiles according
 * to the weapon style. Update hides each flash once its short timer runs out. Start loads save
 * data if needed and then builds the pools, so shots fired before Start would index empty lists.
 * Awake publishes the instance as Singleton, and the last instance to wake holds it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class WeaponHandler : MonoBehaviour
    {
        public static WeaponHandler Singleton = null;

        public GameObject bulletPrefab;
        public GameObject rocketPrefab;

        public GameObject weaponContainerPrefab;
        public GameObject weaponFlashPrefab;

        public GameObject ExplosionPrefab;
        public GameObject ExpansiveWavePrefab;

        /// <summary>
        /// Next slot to use in each pool; each index wraps to 0 when it reaches its list's count.
        /// </summary>
        int actualBulletIndex = 0;
        int actualRocketIndex = 0;
        int actualShootLighttIndex = 0;

        List<NormalProjectile> bulletList = new List<NormalProjectile>();
        List<NormalProjectile> rocketList = new List<NormalProjectile>();
        /// <summary>
        /// Parallel to shootLightList: entry i is flash i's remaining visible time in seconds.
        /// </summary>
        List<float> shootLightCounterList = new List<float>();
        List<GameObject> shootLightList = new List<GameObject>();

        void Awake()
        {
            Singleton = this;
        }

        // Use this for initialization
        void Start()
        {
            SavegamesHandler.LoadIfNotExists();

            CreateShootLights();
            CreateBulletPool();
            CreateRocketPool();
        }


        private void CreateShootLights()
        {
            GameObject container = SystemFunctions.GenerateNewRootGameObject("ShootLights");
            // With nine flashes, a tenth shot while all nine are still showing moves the oldest
            // one to the new weapon.
            for (int i = 0; i < 9; i++)
            {
                GameObject go = Instantiate(weaponFlashPrefab);
                go.transform.parent = container.transform;
                go.gameObject.SetActive(false);

                shootLightList.Add(go);
                shootLightCounterList.Add(0f);
            }
        }


        private void CreateBulletPool()
        {
            GameObject container = SystemFunctions.GenerateNewRootGameObject("Bullets");
            // With forty bullets, the forty-first projectile reuses slot 0 whether or not that
            // bullet is still active.
            for (int i = 0; i < 40; i++)
            {
                NormalProjectile bulletTemp = Instantiate(bulletPrefab).GetComponent<NormalProjectile>();
                bulletTemp.transform.parent = container.transform;
                bulletTemp.gameObject.SetActive(false);
                bulletList.Add(bulletTemp);
            }
        }


        private void CreateRocketPool()
        {
            GameObject container = SystemFunctions.GenerateNewRootGameObject("Rockets");
            for (int i = 0; i < 9; i++)
            {
                NormalProjectile rocketTemp = Instantiate(rocketPrefab).GetComponent<NormalProjectile>();
                rocketTemp.transform.parent = container.transform;
                rocketTemp.gameObject.SetActive(false);
                rocketList.Add(rocketTemp);
            }
        }


        private void ShowShootLight(WeaponType weapon)
        {
            // Gives 0.1 s of visibility, which Update counts down.
            shootLightCounterList[actualShootLighttIndex] = 0.1f;
            shootLightList[actualShootLighttIndex].transform.position = weapon.GetShootOrigin().transform.position;
            shootLightList[actualShootLighttIndex].transform.rotation = weapon.GetShootOrigin().transform.rotation;
            // Parented to the shoot origin so it follows the weapon, and it stays there after
            // hiding until the slot is reused.
            shootLightList[actualShootLighttIndex].transform.parent = weapon.GetShootOrigin().transform;
            shootLightList[actualShootLighttIndex].gameObject.SetActive(true);

            // Wraps round-robin: with 9 flashes, the shot after index 8 uses index 0.
            actualShootLighttIndex++;
            if (actualShootLighttIndex >= shootLightList.Count)
            {
                actualShootLighttIndex = 0;
            }
        }


        private void ShotBullet(bool AIShoot, ActorTypeExpanded shooter, WeaponType weapon, string zone)
        {
            // Each projectile takes the next slot, e.g. 6 projectiles per shot starting at index
            // 38 use 38, 39, 0, 1, 2, 3.
            for (int i = 0; i < weapon.numberOfProjectilesPerShoot; i++)
            {
                NormalProjectile bullet = bulletList[actualBulletIndex];
                // Unity's overloaded bool check detects a destroyed pooled object; that slot is
                // skipped with a log, but the index still advances.
                if (bullet && bullet.gameObject)
                {
                    // The weapon's sound is played again for each projectile in the same shot.
                    weapon.GetComponent<AudioSource>().Play();
                    bullet.gameObject.SetActive(true);
                    bullet.Shoot(AIShoot, shooter.gameObject, weapon, 4);
                }
                else
                {
                    Debug.Log("Warning: bullet object already destroyed -> actualBulletIndex: " + actualBulletIndex.ToString());
                }

                actualBulletIndex++;
                if (actualBulletIndex >= bulletList.Count)
                {
                    actualBulletIndex = 0;
                }
            }
        }


        /// <summary>
        /// Same round-robin as ShotBullet, but over the 9-slot rocket pool.
        /// </summary>
        private void ShotRocket(bool AIShoot, ActorTypeExpanded shooter, WeaponType weapon, string zone)
        {
            for (int i = 0; i < weapon.numberOfProjectilesPerShoot; i++)
            {
                NormalProjectile rocket = rocketList[actualRocketIndex];
                if (rocket && rocket.gameObject)
                {
                    weapon.GetComponent<AudioSource>().Play();
                    rocket.gameObject.SetActive(true);
                    rocket.Shoot(AIShoot, shooter.gameObject, weapon, 4);
                }
                else
                {
                    Debug.Log("Warning: rocket object already destroyed -> actualRocketIndex: " + actualRocketIndex.ToString());
                }

                actualRocketIndex++;
                if (actualRocketIndex >= rocketList.Count)
                {
                    actualRocketIndex = 0;
                }
            }
        }



        public void ShootProjectile(bool AIShoot, ActorTypeExpanded shooter, WeaponType weapon, string zone)
        {
            ShowShootLight(weapon);

            // A style other than pistol, rifle or bazooka still shows the flash but launches no
            // projectile.
            switch (weapon.weaponStyle)
            {
                case SystemEnums.cWeaponStyle.pistol:
                case SystemEnums.cWeaponStyle.rifle:
                    {
                        ShotBullet(AIShoot, shooter, weapon, zone);
                    }
                    break;
                case SystemEnums.cWeaponStyle.bazooka:
                    {
                        ShotRocket(AIShoot, shooter, weapon, zone);
                    }
                    break;
            }
        }


        public float GetActualWeaponDispersion()
        {
            // A fixed value, whatever the weapon or shooter.
            float weaponDispersion = 0.05f;

            return weaponDispersion;
        }


        void Update()
        {
            for (int i = 0; i < shootLightList.Count; i++)
            {
                // Visibility is decided before the decrement, so a flash set to 0.1 shows for
                // roughly 6 frames at 60 fps. Idle counters keep falling below zero until
                // ShowShootLight overwrites them with 0.1.
                shootLightList[i].gameObject.SetActive((shootLightCounterList[i] > 0f));
                shootLightCounterList[i] -= Time.deltaTime;
            }
        }


    }
}
