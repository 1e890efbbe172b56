/*
 * Drives the player tank. Input callbacks store a move vector and an aim vector, which Update
 * applies once and then clears; Update also picks the nearest enemy, turns the big gun toward it,
 * and fires shells while the shoot button is held. Targeting starts from target, is replaced by
 * BossZombi when that is set, and then by any object tagged Zombi or ZombiKid that is as close or
 * closer. Touching item boxes or boxes calls their Die methods.
 */
using UnityEngine;

public class TankMove : MonoBehaviour
    
{
    public float speed = 6f;
    public float powerShoot = 250f;
    public Object shellPrefab;
    public Transform gun;
    public Transform gunShoot;
    public GameObject muzzleFlash;
    public float delayShoot = 0.5f;
    private float timer;
    private bool isShoot;
    private Vector2 deltaMove;
    private Vector2 deltaRot;
    public bool UserIsInPress;
    public GameObject shootTarget;
    public float RotateSpeed = 0.1f;
    protected GameObject TankEngineSound;
    public GameObject BossZombi;
    public float Tracking = 0.1f;
    private float time;
    public GameObject[] zombi;
    public GameObject[] ZombiKidSet;
    public GameObject target;
    public GameObject Big_Gun;
    private void Awake()
    {
        time = Time.time;
        TankEngineSound = GameObject.FindGameObjectWithTag("TankEngineSound");
    }

    private void Update()
    {
        if (DataManager.Instance.playerDie == false)
        {
            if (deltaMove != Vector2.zero)
            {
                TankEngineSound.GetComponent<AudioSource>().pitch = 1.1f;
            }
            else
            {
                TankEngineSound.GetComponent<AudioSource>().pitch = 1f;
            }


            // controlTemp blocks movement until OnMove reports a zero stick, which clears it.
            if (DataManager.Instance.controlTemp == true)
            {
                deltaMove = Vector2.zero;
            }
            var translate = new Vector3(deltaMove.x, deltaMove.y, 0f);
            translate *= speed;
            transform.Translate(translate * Time.deltaTime);
            // Aim turns the hull only when a stick axis exceeds 0.5, so small deflections are
            // ignored; the Lerp factor of deltaTime times 10 eases toward the aim over several
            // frames.
            if (Mathf.Abs(deltaRot.x) > 0.5f || Mathf.Abs(deltaRot.y) > 0.5f)
            {
                float angle = Mathf.Atan2(deltaRot.y, deltaRot.x) * Mathf.Rad2Deg;
                var rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 10f);
            }


            // Inputs are consumed every frame, so OnMove and OnRotate must be called every frame
            // for steady motion.
            deltaMove = Vector2.zero;
            deltaRot = Vector2.zero;

            shootTarget = target;

            if (BossZombi != null)
            {
                shootTarget = BossZombi;
            }

            zombi = GameObject.FindGameObjectsWithTag("Zombi");
            if (zombi.Length != 0)
            {
                for (int i = 0; i < zombi.Length; i++)
                {
                    float dis = Vector2.Distance(this.gameObject.transform.position, zombi[i].transform.position);
                    // Because of <=, a tie goes to the later object in the array.
                    if (dis <= Vector2.Distance(this.gameObject.transform.position, shootTarget.transform.position))
                    {
                        shootTarget = zombi[i];
                    }
                }
            }

            ZombiKidSet = GameObject.FindGameObjectsWithTag("ZombiKid");
            if (ZombiKidSet.Length != 0)
            {
                for (int i = 0; i < ZombiKidSet.Length; i++)
                {
                    float dis = Vector2.Distance(this.gameObject.transform.position, ZombiKidSet[i].transform.position);
                    if (dis <= Vector2.Distance(this.gameObject.transform.position, shootTarget.transform.position))
                    {
                        shootTarget = ZombiKidSet[i];
                    }
                }
            }


            // Once the gun fully reaches its aim, time is reset and turning pauses until Tracking
            // seconds have passed; Slerp by RotateSpeed times deltaTime covers only a fraction of
            // the remaining angle each frame.
            if (Time.time - time >= Tracking)

            {
                Vector2 direction = shootTarget.transform.position - Big_Gun.transform.position;
                float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);

                Big_Gun.transform.rotation = Quaternion.Slerp(Big_Gun.transform.rotation, rotation, RotateSpeed * Time.deltaTime);

                if (Big_Gun.transform.rotation == rotation)
                {
                    time = Time.time;
                }
            }


            // timer keeps counting while the tank is not firing, so the first shot after a press
            // can go off at once if delayShoot has already passed.
            timer += Time.deltaTime;



            // isShoot is set after this check, so a press fires from the next frame; after a shot
            // timer restarts at 0, giving at most one shell per delayShoot seconds, 0.5 by
            // default.
            if (isShoot && timer >= delayShoot)


            {
                var bullet = (GameObject)Instantiate(shellPrefab, gun.position, gun.rotation);

                // Shells get a fixed speed of 15 along the gun's right axis.
                bullet.GetComponent<Rigidbody2D>().velocity = gun.transform.right * 15f;

                GameObject flash = Instantiate(muzzleFlash, gun.transform.position, gunShoot.transform.rotation);
                // Parenting the flash to the tank keeps it attached while the tank moves during
                // its 0.1 second life.
                flash.transform.parent = transform;
                Destroy(flash, 0.1f);
                isShoot = false;
                timer = 0f;
            }

            if (UserIsInPress == true)
            {
                isShoot = true;
            }
        }
    }
    public void OnMove(Vector2 delta)
    {
        deltaMove = delta;

        if (deltaMove == Vector2.zero)
        {
            DataManager.Instance.controlTemp = false;
        }
    }

    public void OnRotate(Vector2 rot)
    {
        deltaRot = rot;
    }

    public void Shoot()
    {
        UserIsInPress = true;
    }
    /// <summary>
    /// Clears both flags, so a queued shot is dropped as soon as the button is released.
    /// </summary>
    public void ShootCancel()
    {
        UserIsInPress = false;
        isShoot = false;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.CompareTo("ItemBox") == 0)
        {
            other.gameObject.GetComponent<ItemBox>().Die();
        }

        if (other.gameObject.tag.CompareTo("Box") == 0)
        {
            other.gameObject.GetComponent<BoxLife>().Die();
        }
    }
}
