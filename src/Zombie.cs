/*
 * Drives one roadside enemy in the car run, read against the player's car and camera through
 * Main.GetSingle().gameRunctrl. Its type string (normal, stand, chase, jump or "view") decides
 * whether it walks, waits, chases or leaps. For normal, stand and chase types, Start pre-spawns an
 * inactive Doll far below the level. On death that Doll is switched on at the same scale, fitted
 * to bodylist and given break settings, and this object is destroyed. Car hits also slow the car,
 * and car hits and Shot add money to monsterKill.
 */
using System;
using UnityEngine;
public class Zombie : MonoBehaviour
{
    /// <summary>
    /// Added to gameRunctrl.monsterKill on a car hit or a Shot; WinMenu pays that total out as
    /// cash.
    /// </summary>
    public int money = 1;
    public GameObject doll;
    public GameObject[] bodylist;
    /// <summary>
    /// Passed to the Doll on car hits and on a jump death, as its crashOverTime.
    /// </summary>
    public float crashOverTime = 1;
    public float bodycrashOverTime = 1;
    public float breakSpeed = 20;
    public Animator ani;
    //追逐速度
    public float chaseSpeed = .0f;
    public Vector2 startSpeed = new Vector2(0, 0);
    /// <summary>
    /// type is compared with these static strings and with the literal "view".
    /// </summary>
    public static string normal = "normal";
    public static string chase = "chase";
    public static string jump = "jump";
    public static string stand = "stand";
    /// <summary>
    /// Car x-speed lost per hit, scaled by this zombie's mass over the car's mass.
    /// </summary>
    public float subSpeed = 10;
    /// <summary>
    /// Fixed x velocity for normal zombies and translate speed for "view" ones; negative values
    /// move toward -x.
    /// </summary>
    public float speed = -10;
    /// <summary>
    /// Animation clip started when the zombie is first activated.
    /// </summary>
    public string clip = "run";
    /// <summary>
    /// Ragdoll created in Start only for the normal, stand and chase types.
    /// </summary>
    public Doll dolll;

    //初始化
    private bool isstart = false;
    /// <summary>
    /// The chase zombie's real spawn point, restored when the camera passes it.
    /// </summary>
    private Vector3 oldPosition;
    public string type = normal;
    void Awake()
    {
        gameObject.tag = "Box";
    }
	// Use this for initialization
    void Start()
    {
        // Separate body-part renderers stay off while the zombie is whole.
        for (int index = 0; index < bodylist.Length; index++)
        {
            bodylist[index].renderer.enabled = false;
        }
        if (type == chase)
        {
            ani.Play("run");
            chaseSpeed = UnityEngine.Random.Range(6f, 20f);
        }
        if (type == normal || type == stand)
        {
            // The Doll is spawned far below and inactive, ready to swap in on death. Each part's
            // mass is the body mass split evenly; for example, mass 6 over 3 parts gives 2 each.
            dolll = ((GameObject)UnityEngine.Object.Instantiate(doll, new Vector3(0, -10000, 0), Quaternion.Euler(0, 0, 0))).GetComponent<Doll>();
            dolll.InitBody(bodylist, rigidbody2D.mass / bodylist.Length);
            dolll.gameObject.SetActive(false);
        }
        if (type == chase)
        {
            //防止碰上僵尸
            gameObject.layer = 18;
            collider2D.enabled = false;
            collider2D.enabled = true;

            dolll = ((GameObject)UnityEngine.Object.Instantiate(doll, new Vector3(0, -10000, 0), Quaternion.Euler(0, 0, 0))).GetComponent<Doll>();
            dolll.InitBody(bodylist, rigidbody2D.mass / bodylist.Length, true);
            dolll.gameObject.SetActive(false);
            //初始化时把其放远一些
            oldPosition = transform.position;
            // A chase zombie waits at y -1000000 until FixedUpdate moves it back to oldPosition.
            transform.position = new Vector3(oldPosition.x, -1000000, oldPosition.z);

        }

        // Every type starts kinematic with animation off; FixedUpdate switches both on once the
        // zombie is in range.
        ani.enabled = false;
        rigidbody2D.isKinematic = true;
        // "view" zombies are tinted to 0.2 grey.
        if (type == "view")
        {
            
            for (int index = 0; index < bodylist.Length; index++)
            {
                bodylist[index].GetComponent<SpritData>().sprite.color = new Color(0.2f, 0.2f, 0.2f, 1);
            }
        }


    }

    void FixedUpdate()
    {
        //是否在屏幕上
        if (transform.position.x - Main.GetSingle().gameRunctrl.car.transform.position.x > 50)
        {
            // Nothing runs while the zombie is more than 50 units ahead of the car.
            return;
        }
        // Once the camera is 35 units past it, a non-chase zombie is destroyed along with its
        // doll. A chase zombie is instead released at its saved spawn point and starts running.
        if (Main.GetSingle().gameRunctrl.carCamera.transform.position.x - transform.position.x > 35)
        {
            if (type != chase)
            {
                if (type != "view")
                {
                    Destroy(dolll.gameObject);
                }
                Destroy(gameObject);
            }
            else
            {
                if (!isstart)
                {
                    rigidbody2D.isKinematic = false;
                    isstart = true;
                    ani.enabled = true;
                    transform.position = oldPosition;
                    ani.Play(clip);
                }
            }
        }

        // "view" zombies only animate and slide by speed each step; they skip all later logic.
        if (type == "view")
        {
            if (!isstart)
            {
                ani.enabled = true;
                rigidbody2D.isKinematic = false;
                ani.Play(clip);
            }
            isstart = true;
            transform.Translate(speed * Time.deltaTime, 0, 0);
            return;
        }
        // Every non-chase type activates on its first step in range.
        if (type != chase && !isstart)
        {
            rigidbody2D.isKinematic = false;
            isstart = true;
            ani.enabled = true;
            ani.Play(clip);
        }
        if(normal == type)
        {
            // Only x is forced, so gravity still drives y.
            Vector2 speed = rigidbody2D.velocity;
            speed.x = this.speed;
            rigidbody2D.velocity = speed;
        }
        if (!rigidbody2D.isKinematic)
        {

            if (jump == type)
            {

                //模拟角度，主要是用插值实现角度的渐变
                transform.rotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(transform.rotation.eulerAngles.z, -Vector2.Angle(rigidbody2D.velocity, Vector2.up), Time.deltaTime * 10));
            }
            if (chase == type)
            {
                Vector2 speed2 = rigidbody2D.velocity;
                // Example: car x-speed 15 and chaseSpeed 10 give 25; y is pinned to -20, and
                // ani.speed becomes 1 + 25 × 0.02 = 1.5.
                speed2.x = Main.GetSingle().gameRunctrl.car.rigidbody2D.velocity.x + chaseSpeed;
                speed2.y =-20;
                rigidbody2D.velocity = speed2;
                //加速度增加
                ani.speed = 1 + rigidbody2D.velocity.x * 0.02f;
                // Leaps when less than 15 units behind the car or when its x speed drops below 5.
                if ((Main.GetSingle().gameRunctrl.car.transform.position.x - transform.position.x) < 15 || rigidbody2D.velocity.x < 5)
                {
                    // time is how long closing the gap takes at the relative speed. v0y = g·time/2
                    // is the launch speed that, under gravity 40, returns the zombie to launch
                    // height after that time. Example: gap 10 at relative speed 5 gives time 2 and
                    // v0y 40.
                    float time = ((Main.GetSingle().gameRunctrl.car.transform.position.x - transform.position.x) / (rigidbody2D.velocity.x - Main.GetSingle().gameRunctrl.car.rigidbody2D.velocity.x));
                    float g = 40;
                    float v0y = 0.5f * time * g;
                    // Switching to jump ends the chase branch on later steps, turns on the
                    // rotation easing above, and routes later triggers to the jump handling.
                    type = jump;
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, v0y);
                    ani.SetTrigger("jump");
                    ani.speed = 1;
                }
            }
        }
        //站立状态时车子快速通过
        if (stand == type)
        {
            // A standing zombie dies once it falls faster than 10 units per second.
            if (rigidbody2D.velocity.y < -10)
            {
                Main.GetSingle().PlaySoundEffect("zombiedead", 1, 1, 0, 0);
                dolll.gameObject.SetActive(true);
                dolll.transform.localScale = transform.localScale;
                dolll.FixBody(bodylist, rigidbody2D.mass / bodylist.Length);
                Destroy(gameObject);
            }

        }

    }

    /// <summary>
    /// Gunfire death: adds money, weights each doll part by car mass / 1000 split over the parts,
    /// and calls shot with a random 0 to 12, since the int Range excludes 13.
    /// </summary>
    public void Shot()
    {
        Main.GetSingle().gameRunctrl.monsterKill += money;
        Main.GetSingle().gameRunctrl.gameRunUi.AddText();
        dolll.gameObject.SetActive(true);
        dolll.transform.localScale = transform.localScale;
        dolll.FixBody(bodylist, Main.GetSingle().gameRunctrl.car.rigidbody2D.mass / 1000 / bodylist.Length, false);
        dolll.crashOverTime = 1;
        dolll.SetDoll(0, breakSpeed, new Vector2(0, 10));
        dolll.shot(UnityEngine.Random.Range(0, 13));
        Main.GetSingle().PlaySoundEffect("zombiedead", 1, 1, 0, 0);
        Main.GetSingle().PlaySoundEffect("splat", 1, 1, 0, 0);
        Destroy(gameObject);
    }

    /// <summary>
    /// Unlike Shot and car hits, an explosion adds no money to monsterKill.
    /// </summary>
    public void Explode(float range = 50)
    {
        dolll.gameObject.SetActive(true);
        dolll.transform.localScale = transform.localScale;
        dolll.FixBody(bodylist, rigidbody2D.mass / bodylist.Length);
        dolll.crashOverTime = 1;
        dolll.SetDoll(0, breakSpeed, new Vector2(0, 10));
        dolll.Explode(range);
        Destroy(gameObject);
    }
    /// <summary>
    /// The kill rule depends on type and on the other collider's layer; each killing branch
    /// destroys this object.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {

        if (type == normal || type == stand)
        {


            // Layers 8 and 13 count as a car hit; only layer 13 is handled by the sawLevel rules.
            if (other.gameObject.layer == 8 || other.gameObject.layer == 13)
            {
                if (Main.GetSingle().gameRunctrl.car.rigidbody2D.velocity.x > 8)
                {

                    Main.GetSingle().PlaySoundEffect("splat", 1, 1, 0, 0);
                }

                Vector2 carspeed = Main.GetSingle().gameRunctrl.car.rigidbody2D.velocity;
                //用碰撞产生的动能近似等效车子的阻力

                //计算减少的动能
                float removeSpeed = rigidbody2D.mass / Main.GetSingle().gameRunctrl.car.rigidbody2D.mass * subSpeed;
                Main.GetSingle().gameRunctrl.monsterKill += money;
                dolll.gameObject.SetActive(true);
                dolll.transform.localScale = transform.localScale;

                //break
                dolll.crashOverTime = crashOverTime;
                dolll.SetDoll(crashOverTime, breakSpeed, new Vector2(0, 0));

                Main.GetSingle().gameRunctrl.gameRunUi.AddText();
                Main.GetSingle().PlaySoundEffect("zombiedead", 1, 1, 0, 0);

                if (other.gameObject.layer == 13)
                {
                    // sawLevel 0 costs the full removeSpeed. Level 1 costs 40% and calls shot(6,
                    // false), and level 2 costs 10% and breaks the body. Any level above 0 adds
                    // 0.5 to the saw.
                    if (Main.GetSingle().gameRunctrl.car.sawLevel == 0)
                    {
                        carspeed.x -= removeSpeed;
                        dolll.FixBody(bodylist, rigidbody2D.mass / bodylist.Length);
                    }
                    if (Main.GetSingle().gameRunctrl.car.sawLevel > 0)
                    {
                        Main.GetSingle().gameRunctrl.car.sawCtrl.AddBlood(0.5f);
                    }
                    if (Main.GetSingle().gameRunctrl.car.sawLevel == 1)
                    {
                        carspeed.x -= removeSpeed * 0.4f;
                        dolll.shot(6, false);
                        dolll.FixBody(bodylist, rigidbody2D.mass / 5 / bodylist.Length);
                    }
                    if (Main.GetSingle().gameRunctrl.car.sawLevel == 2)
                    {
                        dolll.BreakBody();
                        Main.GetSingle().PlaySoundEffect("saw", 1, 1, 0, 0);
                        carspeed.x -= removeSpeed * 0.1f;
                        dolll.FixBody(bodylist, rigidbody2D.mass / 10 / bodylist.Length);
                    }

                }
                else
                {

                    carspeed.x -= removeSpeed;
                    // Other car hits cost the full speed loss, and the doll parts are weighted
                    // from car mass / 10.
                    dolll.FixBody(bodylist, Main.GetSingle().gameRunctrl.car.rigidbody2D.mass / 10 / bodylist.Length);
                }

                if (carspeed.x < 0)
                {
                    carspeed.x = 0;
                }
                // Only the car's x velocity changes; its y velocity is written back unchanged.
                Main.GetSingle().gameRunctrl.car.rigidbody2D.velocity = carspeed;

                Destroy(gameObject);



            }
        }
        if (type == normal)
        {

            //死掉的怪物-不会受到刺激
            if (other.gameObject.layer == 12)
            {
                // Any layer-12 object except ones named "dangercan" or "gun" kills a normal
                // zombie. A "gun" with a parent that is within 5 units instead triggers its
                // parent's RocketCtrl.StartExplode.
                if (other.gameObject.name != "dangercan" && other.gameObject.name != "gun")
                {
                    Main.GetSingle().PlaySoundEffect("zombiedead", 1, 1, 0, 0);
                    dolll.gameObject.SetActive(true);
                    dolll.transform.localScale = transform.localScale;
                    dolll.FixBody(bodylist, rigidbody2D.mass / bodylist.Length, false);
                    Destroy(gameObject);
                }
                if(other.gameObject.name == "gun" && Vector3.Distance(other.transform.position,transform.position) < 5 && other.transform.parent)
                {

                    other.transform.parent.gameObject.GetComponent<RocketCtrl>().StartExplode();
                }
            }
        }

        if (type == jump)
        {
            //只是模拟一个死亡状态，没有碰撞信息
            if (other.gameObject.layer != 8)
            {
                Main.GetSingle().PlaySoundEffect("splat", 1, 1, 0, 0);
                Main.GetSingle().PlaySoundEffect("zombiedead", 1, 1, 0, 0);
                dolll.gameObject.SetActive(true);
                // The doll is mirrored on x relative to the zombie.
                dolll.transform.localScale = new UnityEngine.Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                dolll.FixBody(bodylist, rigidbody2D.mass / bodylist.Length, true);
                dolll.crashOverTime = crashOverTime;
                dolll.SetDoll(1,0, new Vector2(30, 0));
                Destroy(gameObject);
            }
            //颠簸中需要捕获碰撞值
            if (other.gameObject.layer == 8)
            {

                Main.GetSingle().PlaySoundEffect("zombiedead", 1, 1, 0, 0);
                dolll.gameObject.SetActive(true);
                dolll.transform.localScale = new UnityEngine.Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                // Parts get zero mass, and the doll is joined to the hitting body through
                // ConnectBody at 0.5 and then given SetDoll(0, breakSpeed, (1000, 0)).
                dolll.FixBody(bodylist, 0, true);
                dolll.crashOverTime = 0;
                dolll.ConnectBody(other.gameObject.rigidbody2D, 0.5f);
                dolll.SetDoll(0, breakSpeed, new Vector2(1000, 0));
                Destroy(gameObject);
            }


        }
    }
}
