/*
 * Runs a turn-based swipe duel on a touch screen. The enemy shows a pose through animator
 * integers: "def" is its guard while the player attacks, and "atc" is its strike while the player
 * defends. The player swipes from a screen zone in a direction, and that pair decides between
 * parry, hit and wrong move. Control loops through three parts: Update calls ChangePose whenever
 * CanChangePose is raised; ChangePose draws a random pose and starts Timer; Timer ends on
 * FastMove, WrongMove or timeout and raises CanChangePose again. The attack and move flags carry
 * the turn state, and CombatManager applies all damage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Combat : MonoBehaviour
{

    /// <summary>
    /// Set by do_attack or do_defend when the swipe does not match. Timer reads it, shows the
    /// message, clears it and ends the pose.
    /// </summary>
    protected bool WrongMove = false;
    /// <summary>
    /// EvaluateSwipe sets this to its Fast argument after a valid swipe. It is true only for a
    /// finger lifted in Update, which makes Timer end the pose early.
    /// </summary>
    protected bool FastMove = false;

    /// <summary>
    /// Follows the finger in world space. Its TrailRenderer draws the swipe, white while the finger
    /// moves, then red or blue once the swipe is judged.
    /// </summary>
    public GameObject Rail;
    protected Animator animator=null;

    public Slider PlayerHealthBar;
    public Text PlayerHealthBarText;

    public Slider EnemyHealthBar;
    public Text EnemyHealthBarText;

    /// <summary>
    /// Checked in EvaluateSwipe: the seconds from touch start to touch end must stay below
    /// SwipeMaxTime, and the distance in screen pixels must exceed SwipeMinDist.
    /// </summary>
    public float SwipeMaxTime;       
    public float SwipeMinDist; 
        
    private float SwipeStartTime;         
    private float SwipeEndTime;           
    private float SwipeDistance;          
    private float SwipeTime;


    /// <summary>
    /// Enemy strikes left in the current defend phase. Parries and hits both count it down. At zero
    /// it is refilled from DefaultNumberOfEnemyAttacks and the turn passes to the player's attack.
    /// </summary>
    protected int NumberOfEnemyAttacks = 1;
    protected int DefaultNumberOfEnemyAttacks = 1;
    /// <summary>
    /// False while a drawn pose waits for an answer, and true once the pose is resolved. ChangePose
    /// uses it to tell an unanswered pose from the need for a fresh one.
    /// </summary>
    protected bool move=true; // start
    /// <summary>
    /// True during the player's attack phase. The fight opens with a defend phase because this
    /// starts false.
    /// </summary>
    protected bool attack=false;
    /// <summary>
    /// One-shot request for Update to call ChangePose. It is raised by Timer and PreapereToFight
    /// and cleared by Update before the call.
    /// </summary>
    protected bool CanChangePose=false;

    public Text txt;
    public Text infoTxt;
    public Text phaseTxt;
    public GameObject panel, grid, red;
    private Vector3 SwipeStartPos, SwipeEndPos;
    /// <summary>
    /// Filled in Awake from this object's AudioSource components. The first becomes hit and the
    /// second becomes cink, so at least two are needed.
    /// </summary>
    public AudioSource[] sounds;
    public AudioSource hit;
    public AudioSource cink;

    /// <summary>
    /// Caches the Animator and zeroes "atc", so no strike pose is pending before the first draw.
    /// </summary>
    public virtual void Awake()
    {
        animator = GetComponent<Animator>();
        animator.SetInteger("atc", 0);
        sounds = GetComponents<AudioSource>();
        hit = sounds[0];
        cink = sounds[1];
    }
    
    /// <summary>
    /// Fills the health displays, pauses play through GameManager and starts PreapereToFight.
    /// Nothing moves until the first tap clears the pause.
    /// </summary>
    private void Start()
    {

        // Without the 1f factor, integer division would give 0 for any health below the maximum.
        // With it, 60 of 100 gives 0.6.
        PlayerHealthBar.value = GameManager.instance.GetPlayerHealth()/ (GameManager.instance.GetPlayerMaxHealth () * 1f);
        PlayerHealthBarText.text = (GameManager.instance.GetPlayerHealth() + "/" + GameManager.instance.GetPlayerMaxHealth());
        EnemyHealthBar.value = CombatManager.instance.GetEnemyHealth() / (CombatManager.instance.GetEnemyMaxHealth() * 1f);
        EnemyHealthBarText.text = (CombatManager.instance.GetEnemyHealth() + "/" + CombatManager.instance.GetEnemyMaxHealth());
        GameManager.instance.Pause = true;
        HideText ();
        StartCoroutine("PreapereToFight");
    }

    /// <summary>
    /// Gives the player timeToRun seconds (EnemySpeed) to answer one pose, counted with
    /// Time.deltaTime. A valid swipe (FastMove) or a wrong one ends the wait at once. Every exit
    /// path raises CanChangePose, so the following Update calls ChangePose to resolve the pose or
    /// replace it.
    /// </summary>
    protected IEnumerator Timer(float timeToRun)
    {

        double timer = 0;
        while (timer <timeToRun )
        {
            // After a valid parry or hit, move is already true; after a wrong move it is still
            // false. That tells the following ChangePose which case it is in.
            if (WrongMove||FastMove)
            {
                if (WrongMove)
                {
                    StartCoroutine( ShowInfoText("Wrong Move", 1));
                    WrongMove = false;
                }               
                FastMove = false;
                CanChangePose = true;
                yield break;
            }
            timer += Time.deltaTime;
            yield return null;

        }
        // When time runs out with one finger still down, the swipe so far is judged with Fast
        // false, so FastMove stays false; a wrong one is cleared so it does not end the next turn too.
        if (Input.touchCount == 1)
        {
            EvaluateSwipe(Input.GetTouch(0), false);
            WrongMove = false;
        }
        else
        {
            // With no finger down, the pose stays unanswered with move false. ChangePose then
            // treats it as missed, which costs health only when defending.
            StartCoroutine(ShowInfoText("Too Late", 1));
        }
        CanChangePose = true;
        yield return 0;
    }

    /// <summary>
    /// Advances the duel by one step, based on the attack and move flags. With move true it opens a
    /// new pose and starts Timer for EnemySpeed seconds. With move false the pending pose went
    /// unanswered: an unanswered attack simply hands over to defence, and an unanswered defence
    /// becomes DefShowHit.
    /// </summary>
    protected void ChangePose()
    {
        if (attack)
        {
            if (move==false)
            {
                // Resets to a resolved, defending state and recurses once. The recursive call
                // takes the defend branch with move true and draws the first enemy strike.
                move = true;
                SetAttack(false);
                animator.SetInteger("def", 0); 
                animator.SetBool("deftoatc", true);
                ChangePose();
            }
            else
            {
                phaseTxt.text = "Attack!";
                // Random.Range with int arguments excludes the upper bound, so the guard is 1 to
                // 8; here it gives strike poses 1 to 9.
                animator.SetInteger("def", Random.Range(1, 9));
                move = false;
                StartCoroutine("Timer", CombatManager.instance.EnemySpeed);
            }
        }
        else
        {
            if (move==false)
            {
                DefShowHit();
            }
            else
            {
                phaseTxt.text = "Defend!";
                animator.SetInteger("atc", Random.Range(1, 10));
                move = false;
                StartCoroutine("Timer", CombatManager.instance.EnemySpeed);
            }          

        }
    }

    protected void HideText()
    {
        panel.GetComponent<CanvasRenderer>().SetAlpha(0);
        txt.text = string.Empty;
    }
    protected void SetText(string set)
    {     
        panel.GetComponent<CanvasRenderer>().SetAlpha(0.5f);
        txt.text = set;
    }

    /// <summary>
    /// Waits for a touch that has just begun rather than one already held. It then unpauses and
    /// waits 0.8 seconds before raising CanChangePose for the first pose.
    /// </summary>
    protected IEnumerator PreapereToFight()
    {
        SetText("Prepare to FIGHT\n(tap to start)");
        while (Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Began)
        {
            yield return null;
        }
        HideText();
        GameManager.instance.Pause = false;
        yield return new WaitForSeconds(0.8f);
        CanChangePose = true;
    }

    protected IEnumerator ShowInfoText(string message, float delay)
    {
        infoTxt.text = message;
        infoTxt.enabled = true;
        yield return new WaitForSeconds(delay);
        infoTxt.enabled = false;
    }
    /// <summary>
    /// Runs only while unpaused. Touches are read only while the current state on animator layer 0
    /// is tagged final, so swipes during a pose's lead-in are ignored. Outside that state the
    /// centre text is cleared.
    /// </summary>
    virtual public void Update()
    {
        if (!GameManager.instance.Pause)
        {
            if (CanChangePose)
            {
                CanChangePose = false;
                ChangePose();
            }

            if (animator.GetCurrentAnimatorStateInfo(0).IsTag("final"))
            {          
                if (Input.touchCount == 1)
                {
                    Touch touch = Input.GetTouch(0);

                    if (touch.phase == TouchPhase.Began)
                    {
                        SwipeStartTime = Time.time;
                        SwipeStartPos = touch.position;
                        // The rail sits at z -9, one unit in front of the -10 position that
                        // ShakeEnemy restores the camera to.
                        Vector3 Wpos3 = Camera.main.ScreenToWorldPoint(touch.position);
                        Wpos3.z = -9;
                        Rail.transform.position = Wpos3;
                    }
                    else
                    if (touch.phase == TouchPhase.Moved)
                    {
                        Vector3 Wpos3 = Camera.main.ScreenToWorldPoint(touch.position);
                        Wpos3.z = -9;
                        Rail.transform.position = Wpos3;
                        Rail.GetComponent<TrailRenderer>().material.SetColor("_TintColor", Color.white);
                    }
                    else
                    if (touch.phase == TouchPhase.Ended)
                    {
                        EvaluateSwipe(touch, true);
                    }

                }
            }
            else
            {
                txt.text = string.Empty;
            }
        }
    }


    /// <summary>
    /// Measures the swipe from the recorded start to this touch and passes valid swipes to
    /// do_attack or do_defend. Example with SwipeMaxTime 0.5 and SwipeMinDist 100: a 0.3 second,
    /// 250 pixel swipe is judged. A 0.6 second or 80 pixel swipe only shows the notice and leaves
    /// Timer running.
    /// </summary>
    protected void EvaluateSwipe(Touch touch, bool Fast)
    {
        SwipeEndTime = Time.time;
        SwipeEndPos = touch.position;
        SwipeDistance = (SwipeEndPos - SwipeStartPos).magnitude;
        SwipeTime = SwipeEndTime - SwipeStartTime;
        Vector3 Wpos3 = Camera.main.ScreenToWorldPoint(touch.position);
        Wpos3.z = -9;
        Rail.transform.position = Wpos3;

        if (attack)
        {
            Rail.GetComponent<TrailRenderer>().material.SetColor("_TintColor", Color.red);         
        }
        else
        {
            Rail.GetComponent<TrailRenderer>().material.SetColor("_TintColor", Color.blue);           

        } 
            if ((SwipeTime < SwipeMaxTime) && (SwipeDistance > SwipeMinDist))
        {      
            FastMove = Fast;
            if (attack)
            {
                do_attack();
            }
            else
            {              
                do_defend();
            }                     
        }
        else
        {
            StartCoroutine( ShowInfoText("Wasnt Swipe", 1));
        }      
    }     

    /// <summary>
    /// Fades the red overlay to clear by 0.0075 alpha per frame, which takes about 134 frames, so
    /// its length in seconds depends on the frame rate.
    /// </summary>
    protected IEnumerator RedFlash()
    {
        Color c = red.GetComponent<Image>().color;
        c.a = 255;
        red.GetComponent<Image>().color = c;

        float delay = 1f;

        while (delay >= 0)
        {

            // change the alpha
            c = red.GetComponent<Image>().color;
            c.a = delay;
            red.GetComponent<Image>().color = c;           
            yield return null;
            delay -= 0.0075f;
        }
        yield return 0;


    }

    /// <summary>
    /// Each frame, moves the camera to a random point within 0.2 units of the origin, keeping z at
    /// -10, for timeToRun seconds, then puts it back at (0, 0, -10).
    /// </summary>
    protected IEnumerator ShakeEnemy(float timeToRun)
    {
        Vector3 CamStart = new Vector3(0, 0, -10);
        double timer = 0;
        while (timer < timeToRun)
        {
            timer += Time.deltaTime;
            Vector3 pos = (Vector3)Random.insideUnitCircle * 0.2f;
            Camera.main.transform.position = pos;
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -10);
            yield return null;
        }
        Camera.main.transform.position = CamStart;
        yield return 0;
    }

    protected void SetAttack(bool set)
    {
        attack = set;

    }
    /// <summary>
    /// Called when the player's strike lands. It shakes the camera for 0.2 seconds, deals damage
    /// through CombatManager, refreshes the enemy bar and clears the guard. Setting move true with
    /// attack false makes the next ChangePose open a defend phase.
    /// </summary>
    protected virtual void AtcShowHit()
    {
        StartCoroutine("ShakeEnemy", 0.2f);
        move = true;
        SetAttack(false);
        // CombatManager calls PlayerWin here once enemy health reaches 0 or below; the display
        // lines after this still run.
        CombatManager.instance.EnemyGetDamage();
        EnemyHealthBar.value = CombatManager.instance.GetEnemyHealth() / (CombatManager.instance.GetEnemyMaxHealth() * 1f);
        EnemyHealthBarText.text = (CombatManager.instance.GetEnemyHealth() + "/" + CombatManager.instance.GetEnemyMaxHealth());

        hit.Play();
        animator.SetInteger("def", 0);
        animator.SetBool("deftoatc", true);
    }
    /// <summary>
    /// Hands the turn to defence in the same way as AtcShowHit, but without damage or shake.
    /// </summary>
    protected virtual void AtcShowParry()
    {

        move = true;
        SetAttack(false);
        cink.Play();
        animator.SetInteger("def", 0);
        animator.SetBool("deftoatc", true);
    }

    /// <summary>
    /// Counts this strike as answered and leaves the next step to Timer raising CanChangePose.
    /// While strikes remain, it restarts the strike's animation state by name, for example "atc4 0"
    /// for strike 4, so the next ChangePose draws another strike. At zero it refills the count and
    /// switches to attack.
    /// </summary>
    protected void DefShowParry()
    {
        NumberOfEnemyAttacks--;
        cink.Play();
        move = true;
        if (NumberOfEnemyAttacks<=0)
        {
            NumberOfEnemyAttacks = DefaultNumberOfEnemyAttacks;
            SetAttack(true);
            animator.SetInteger("atc", 0);           
            animator.SetBool("deftoatc", false);


        }
        else
        {
            // The state name is built from "atc" before "atc" is zeroed; in the other order it
            // would name "atc0 0".
            animator.Play("atc" + animator.GetInteger("atc") + " 0");
            animator.SetInteger("atc", 0);
        }
    }

    /// <summary>
    /// Called from ChangePose when a defend pose ends missed or wrong. It damages the player,
    /// flashes red and counts the strike. It then calls ChangePose itself, because it already runs
    /// inside ChangePose after CanChangePose was cleared. Example with three strikes per phase:
    /// after two parries, a missed third strike also empties the count and opens the attack phase.
    /// </summary>
    protected void DefShowHit()
    {
        NumberOfEnemyAttacks--;
        CombatManager.instance.PlayerGetDamage();
        // Health comes from CombatManager's copy for this fight, while the maximum comes from
        // GameManager.
        PlayerHealthBar.value = CombatManager.instance.GetPlayerHealth() / (GameManager.instance.GetPlayerMaxHealth() * 1f);
        PlayerHealthBarText.text = (CombatManager.instance.GetPlayerHealth() + "/" + GameManager.instance.GetPlayerMaxHealth());



        hit.Play();
        StartCoroutine("RedFlash");
        move = true;
        if (NumberOfEnemyAttacks<=0)
        {
            NumberOfEnemyAttacks = DefaultNumberOfEnemyAttacks;
            animator.SetInteger("atc", 0);
            SetAttack(true);
            animator.SetBool("deftoatc", false);
            ChangePose();
        }
        else
        {
            animator.Play("atc" + animator.GetInteger("atc") + " 0");
            animator.SetInteger("atc", 0);
            // Advances the animator by one frame's time right away, before ChangePose writes a new
            // "atc" value.
            animator.Update(Time.deltaTime);
            ChangePose();
        }
    }

    /// <summary>
    /// Sorts the swipe into eight 45-degree sectors. Vector2.Angle gives 0 to 180 degrees measured
    /// from the right, and the sign is flipped for downward swipes. Example: a swipe of (-100, 100)
    /// pixels gives 135, which is UpLeft; (30, -100) gives about -73, which is Down.
    /// </summary>
    protected string getDirection()
    {
        Vector2 curve = SwipeEndPos - SwipeStartPos;
        float side = (SwipeEndPos.y < SwipeStartPos.y) ? -1.0f : 1.0f;
        float angle = Vector2.Angle(Vector2.right, curve) * side;
        if (angle > 157.5 || angle < -157.5)
        {
            return "Left";
        }
        else if (angle > 112.5)
        {
            return "UpLeft";
        }
        else if (angle > 67.5)
        {
            return "Up";
        }
        else if (angle > 22.5)
        {
            return "UpRight";
        }
        else if (angle < -112.5)
        {
            return "DownLeft";
        }
        else if (angle < -67.5)
        {
            return "Down";
        }
        else if (angle < -22.5)
        {
            return "DownRight";
        }
        else
        {
            return "Right";
        }
    }

    /// <summary>
    /// Maps the swipe's start point (screen pixels, origin at bottom left) to a zone. The left
    /// third gives 1 to 4 from bottom to top, the top quarter of the middle third gives 5, and the
    /// right third gives 6 to 9 from top to bottom. The rest of the middle third gives 0, so the
    /// numbers run up the left edge, across the top and down the right. Example on a 1080 by 1920
    /// screen: a start at (200, 1600) is in the left third (200 &lt; 360) and above 1440, so it is
    /// zone 4.
    /// </summary>
    protected int getPosition()
    {
        //Left

        if (SwipeStartPos.x < Screen.width / 3)
        {
            if (SwipeStartPos.y < Screen.height / 4)
            {
                return 1;
            }
            else if (SwipeStartPos.y < Screen.height / 2)
            {
                return 2;
            }
            else if (SwipeStartPos.y < Screen.height / (1.33333333))
            {
                return 3;
            }
            else
            {
                return 4;
            }

        }
        else if (SwipeStartPos.x < Screen.width / 1.5)
        {
            if (SwipeStartPos.y > Screen.height / (1.333333333))
            {
                return 5;
            }
            return 0;
        }

        else
        {
            if (SwipeStartPos.y < Screen.height / 4)
            {
                return 9;
            }
            else if (SwipeStartPos.y < Screen.height / 2)
            {
                return 8;
            }
            else if (SwipeStartPos.y < Screen.height / (1.33333333))
            {
                return 7;
            }
            else
            {
                return 6;
            }
        }


    }

    /// <summary>
    /// Each zone accepts one direction, pointing inward from its edge of the screen; a wrong
    /// direction or zone 0 sets WrongMove. Otherwise the guard in "def" decides: guard k blocks
    /// zones k and k+1, and anything else is a hit. Example: guard 3 parries a Right swipe from
    /// zone 3 and a DownRight swipe from zone 4, and is hit from every other zone.
    /// </summary>
    protected virtual void do_attack()
    {
        string direction= getDirection();
        int position = getPosition();
        if (position==1)
        { 
            if (direction == "UpRight")
            {
                if (animator.GetInteger("def") == 1)
                {
                    AtcShowParry();
                }
                else
                {
                    AtcShowHit();
                }
            }
            else
            {
                WrongMove = true;
            }
        }
        else
        if (position == 2)
        {
            if (direction == "Right")
            {
                if (animator.GetInteger("def") == 1 || animator.GetInteger("def") == 2)
                {
                    AtcShowParry();
                }
                else
                {
                    AtcShowHit();
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 3)
        {
            if (direction == "Right")
            {
                if (animator.GetInteger("def") == 2 || animator.GetInteger("def") == 3)
                {
                    AtcShowParry();
                }
                else
                {
                    AtcShowHit();
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 4)
        {
            if (direction == "DownRight")
            {
                if (animator.GetInteger("def") == 3 || animator.GetInteger("def") == 4)
                {
                    AtcShowParry();
                }
                else
                {
                    AtcShowHit();
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 5)
        {
            if (direction == "Down")
            {
                if (animator.GetInteger("def") == 4 || animator.GetInteger("def") == 5)
                {
                    AtcShowParry();
                }
                else
                {
                    AtcShowHit();
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 6)
        {
            if (direction == "DownLeft")
            {
                if (animator.GetInteger("def") == 5 || animator.GetInteger("def") == 6)
                {
                    AtcShowParry();
                }
                else
                {
                    AtcShowHit();
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 7)
        {
            if (direction == "Left")
            {
                if (animator.GetInteger("def") == 6 || animator.GetInteger("def") == 7)
                {
                    AtcShowParry();
                }
                else
                {
                    AtcShowHit();
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 8)
        {
            if (direction == "Left")
            {
                if (animator.GetInteger("def") == 7 || animator.GetInteger("def") == 8)
                {
                    AtcShowParry();
                }
                else
                {
                    AtcShowHit();
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 9)
        {
            if (direction == "UpLeft")
            {
                if (animator.GetInteger("def") == 8)
                {
                    AtcShowParry();
                }
                else
                {
                    AtcShowHit();
                }
            }
            else
                WrongMove = true;
        }
        else
            WrongMove = true;
    }

    /// <summary>
    /// Judges the swipe against the pending strike in "atc" (1 to 9). Most zones accept two
    /// directions, each covering a pair of strikes. There is no hit case, so any mismatch sets
    /// WrongMove and the pose later resolves as DefShowHit. Example: strike 3 is answered by Up
    /// from zone 2, Up from zone 3, Down from zone 3 or Down from zone 4.
    /// </summary>
    protected void do_defend()
    {
        string direction = getDirection();
        int position = getPosition();
        // Zones 1 and 9 accept only Up.
        if (position == 1)
        {
            if (direction == "Up")
            {
                if (animator.GetInteger("atc") == 1 || animator.GetInteger("atc") == 2)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
            {
                WrongMove = true;
            }
        }
        else
        if (position == 2)
        {
            if (direction == "Up")
            {
                if (animator.GetInteger("atc") == 2 || animator.GetInteger("atc") == 3)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
            if (direction == "Down")
            {
                if (animator.GetInteger("atc") == 1 || animator.GetInteger("atc") == 2)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 3)
        {
            if (direction == "Up")
            {
                if (animator.GetInteger("atc") == 3 || animator.GetInteger("atc") == 4)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
            if (direction == "Down")
            {
                if (animator.GetInteger("atc") == 3 || animator.GetInteger("atc") == 2)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 4)
        {
            if (direction == "Right")
            {
                if (animator.GetInteger("atc") == 4 || animator.GetInteger("atc") == 5)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
            if (direction == "Down")
            {
                if (animator.GetInteger("atc") == 4 || animator.GetInteger("atc") == 3)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 5)
        {
            // Zone 5 at the top takes sideways swipes: Left for strikes 4 and 5, Right for strikes
            // 5 and 6.
            if (direction == "Left")
            {
                if (animator.GetInteger("atc") == 5 || animator.GetInteger("atc") == 4)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
            if (direction == "Right")
            {
                if (animator.GetInteger("atc") == 5 || animator.GetInteger("atc") == 6)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 9)
        {
            if (direction == "Up")
            {
                if (animator.GetInteger("atc") == 9 || animator.GetInteger("atc") == 8)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 8)
        {
            if (direction == "Up")
            {
                if (animator.GetInteger("atc") == 8 || animator.GetInteger("atc") == 7)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
            if (direction == "Down")
            {
                if (animator.GetInteger("atc") == 8 || animator.GetInteger("atc") == 9)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 7)
        {
            if (direction == "Up")
            {
                if (animator.GetInteger("atc") == 7 || animator.GetInteger("atc")
                    == 6)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
            if (direction == "Down")
            {
                if (animator.GetInteger("atc") == 7 || animator.GetInteger("atc") == 8)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
                WrongMove = true;
        }
        else
        if (position == 6)
        {
            if (direction == "Left")
            {
                if (animator.GetInteger("atc") == 6 || animator.GetInteger("atc") == 5)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
            if (direction == "Down")
            {
                if (animator.GetInteger("atc") == 6 || animator.GetInteger("atc") == 7)
                {
                    DefShowParry();
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
                WrongMove = true;
        }
        else
            WrongMove = true;
    }

}
