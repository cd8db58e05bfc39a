/*
 * Drives the player through a spline-based runner level. PlayGame starts the movement. Update
 * steers the player sideways from touch drags and turns the running total levelCash into visible
 * money stacks and a gauge. OnTriggerEnter changes levelCash or the outfit according to the tag of
 * whatever the player touches. Most pickups run a short coroutine that changes cash at once and
 * hides its effect after a fixed delay. isComplete is the shared stop flag: once a failing gate or
 * GameFinishWait sets it, steering and the cash display logic in Update stop. Results go to
 * UiManager.instance as a level completion or a failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Dreamteck.Splines;
public class CareerRushPlayer : MonoBehaviour {

    /// <summary>
    /// GameFinishWait hides this object when the run ends.
    /// </summary>
    public GameObject MoneyParent;
    /// <summary>
    /// The outfit triggers and GameFinishWait index entries 0 to 4, so the array needs at least
    /// five animators. Index 0 belongs to the default outfit.
    /// </summary>
    public Animator[] PlayerAnim;
    public Animator DoorAnim;
    public Animator GaugeAnim;
    
    public SplineFollower spline;
    public GameObject taptostart;
    public GameObject plus2Text;
    public GameObject plus5Text;
    public GameObject plus10Text;
    public GameObject minus10Text;
    public GameObject minus2Text;
    public GameObject minus5Text;
    public GameObject plus20Text;
    public GameObject minus20Text;
    /// <summary>
    /// Each costume trigger hides Dresses[0], the default outfit, and shows one of indices 1 to 4.
    /// </summary>
    public GameObject[] Dresses;
    /// <summary>
    /// Update switches on entries 0 up to 60 as cash grows, so the array must hold at least 61
    /// objects.
    /// </summary>
    public GameObject[] CareerMoney;
    public ParticleSystem cashParticleWin;
    public ParticleSystem cashParticleLoose;
    public ParticleSystem DressChangeParticle;
    public ParticleSystem levelCompleteParticle;
    public int TotalCash;
    /// <summary>
    /// Cash for the current run. Start sets it to 0 and PlayGame sets it to 1. The tag-based
    /// pickups can push it below zero without checking for failure themselves; Update handles the
    /// negative case.
    /// </summary>
    public int levelCash;
    public TextMesh statusText;
    public Text totalCash;
    public Image gaugeImg;
    public bool isCash;
    public bool allBody;
    public bool firsttouch;
    public float startpoint;
    public float yvalue;

    /// <summary>
    /// Once true, touch steering and all cash-tier logic in Update are skipped. Nothing shown
    /// resets it.
    /// </summary>
    bool isComplete;


    /// <summary>
    /// Sideways step for the current frame, in the same units as the spline offset.
    /// </summary>
    private float  mousex;

    /// <summary>
    /// Accumulated sideways offset applied to the spline follower. Its x is kept within -3 to 3.
    /// </summary>
    Vector3 direction;


    // Use this for initialization
    void Start()
    {

        mousex = 0;

        isComplete = false;
        firsttouch = true;
        yvalue = transform.localPosition.y;
        levelCash = 0;
        // Speed 0 holds the player in place on the spline until PlayGame sets it to 4.
        spline.followSpeed = 0;
        gaugeImg.fillAmount = 0;


        cashParticleWin.Stop();
        cashParticleLoose.Stop();
        DressChangeParticle.Stop();
        levelCompleteParticle.Stop();

        // This replaces the 0 set above, so the gauge starts at 0.01 rather than empty.
        gaugeImg.fillAmount = 0.01f;
    }
    string str1;
    string str2;
    /// <summary>
    /// Returns a fixed replacement for exactly "Exchange", "Invest", "Borrow" and "trade". Matching
    /// is case-sensitive, and any other string comes back unchanged.
    /// </summary>
    public string fanyi(string  en)
   {
        switch(en)
        {
            case "Exchange":
                en = "兑换";
                break;
            case "Invest":
                en = "投资";
                break;
            case "Borrow":
                en = "借入";
                break;
            case "trade":
                en = "买卖";
                break;
        }
    
        return en;
   }
    /// <summary>
    /// Guards the UiManager call in PlayGame so it happens only on the first call for this
    /// component.
    /// </summary>
    bool isrun = false;
    /// <summary>
    /// Starts the run: enables the spline, sets speed 4, resets the gauge and status label, and
    /// sets levelCash to 1 so the first pickup already counts from one.
    /// </summary>
    public void PlayGame()
    {
        mousex = 0;
        startpoint = Input.mousePosition.x;
        spline.enabled = true;
        PlayerAnim[0].SetBool("walk", true);
        taptostart.SetActive(false);
        firsttouch = false ;
        spline.followSpeed = 4f;
        statusText.text = "失业者";
        statusText.color = Color.black;
        gaugeImg.color = Color.red;
        gaugeImg.fillAmount = 0.01f;
        levelCash = 1;
        print("------------------------------");
        if (!isrun)
        {
            UiManager.instance.showtishi();
          
            isrun = true;
        }
       
    }
    
   
    

    void Update()
    {
        // Rewritten every frame with a "$" suffix. The plain numbers that OnTriggerEnter writes
        // into this label therefore last at most one frame.
        totalCash.text = levelCash.ToString() + "$";
        if (Input.touchCount > 0)
        {
            if (!isComplete)
            {
                // Only drags on the first touch steer; taps and stationary touches leave the
                // offset unchanged.
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {

                    PlayerAnim[0].SetBool("walk", true);
                    // The mouse axis is scaled by 5 and converted as if from degrees. For example,
                    // an axis value of 2 gives 2 × 5 × 0.01745 ≈ 0.17 per frame.
                    mousex = (Input.GetAxis("Mouse X") * 5f) * Mathf.Deg2Rad;
                    Debug.Log(mousex);
                    spline.followSpeed = 4f;
                    CareerMoney[0].SetActive(true);
                    mousex = Mathf.Clamp(mousex, -3f, 3);
                    direction += new Vector3(mousex, 0f,0f);
                    // Clamping the accumulated value keeps the player within 3 units either side
                    // of the spline, however long the drag continues.
                    direction = new Vector3(Mathf.Clamp(direction.x, -3, 3), 0f,0f);
                    spline.motion.offset = direction;
                }

            }

        }


        if (!isComplete)
        {
            // Negative cash fails the run. The coroutine is started from here on every frame that
            // cash stays negative while isComplete is still false.
            if (levelCash < 0)
            {
                PlayerPrefs.SetInt("ChangeDress", 0);
                gaugeImg.color = Color.red;
                gaugeImg.fillAmount = 0.02f;
                PlayerAnim[0].SetBool("fail", true);
                if (levelCash < 0)
                {
                    StartCoroutine(GameFinishWait());
                }
            }

            // The tiers are tested in order and the first four return. Exactly 80 takes the 50–80
            // tier and never reaches the gauge code. Values of 0 and 1 match no tier.
            if (levelCash > 1 && levelCash < 10)
            {

                CareerMoney[0].SetActive(true);

                return;
            }
            if ((levelCash >= 10) && (levelCash < 30))
            {
                // Turns on entries 0 to 7. Entries shown by lower tiers stay on, because nothing
                // here turns objects off.
                for (int i = 0; i <= 7; i++)
                {
                    CareerMoney[i].SetActive(true);
                }
                return;
            }
            if ((levelCash >= 30) && (levelCash <= 49))
            {
                for (int i = 0; i <= 20; i++)
                {
                    CareerMoney[i].SetActive(true);
                }
                return;
            }
            if ((levelCash >= 50) && (levelCash <= 80))
            {
                for (int i = 0; i <= 30; i++)
                {
                    CareerMoney[i].SetActive(true);
                }
                return;
            }
            // Only 81 to 100 reach this branch, since 80 returned above.
            if ((levelCash >= 80) && (levelCash <= 100))
            {
                PlayerPrefs.SetInt("ChangeDress", 0);
                for (int i = 0; i <= 40; i++)
                {
                    CareerMoney[i].SetActive(true);
                }
                gaugeImg.color = Color.cyan;
                // For example, 90 gives a fill of 0.72 and 100 gives 0.8.
                gaugeImg.fillAmount = levelCash * 0.008f;
                if(PlayerPrefs.GetInt("ChangeDress") != 1)
                {
                    PlayerPrefs.SetInt("ChangeDress", 1);
                }
            }
            else if ((levelCash >= 100) && (levelCash <= 120))
            {
                // Reached only for 101 to 120, because the branch above takes 100.
                PlayerPrefs.SetInt("ChangeDress", 0);
                for (int i = 0; i <= 50; i++)
                {
                    CareerMoney[i].SetActive(true);
                }
                gaugeImg.color = Color.black;
                gaugeImg.fillAmount =levelCash * 0.008f;
                if (PlayerPrefs.GetInt("ChangeDress") != 1)
                {
                    PlayerPrefs.SetInt("ChangeDress", 1);
                }
            }
            else if ((levelCash >= 120))
            {
                // Above 120 the gauge stays cyan and the Max flag is set. The fill reaches 1.0 at
                // 125.
                PlayerPrefs.SetInt("ChangeDress", 0);
                for (int i = 0; i <= 60; i++)
                {
                    CareerMoney[i].SetActive(true);
                }
                gaugeImg.color = Color.cyan;
                gaugeImg.fillAmount = levelCash * 0.008f;
                GaugeAnim.SetBool("Max",true);
                
            }
        }
    }

    /// <summary>
    /// Each tag has its own if, but a collider carries one tag, so only one branch runs per
    /// contact. The cash coroutines change levelCash before their first yield, so the change lands
    /// during this call.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Cash")
        {

            StartCoroutine(CashWait());
        }
        if (other.gameObject.tag == "bundle_cash")
        {

            StartCoroutine(BundleWait());
        }

        if (other.gameObject.tag == "atm_machine")
        {

            StartCoroutine(MachineWait());
        }
        if (other.gameObject.tag == "atm_machine_loss")
        {
           
            StartCoroutine(MachineLossWait());
        }
        if (other.gameObject.tag == "BadDoor")
        {

            StartCoroutine(BadDoorWait());
        }
        if (other.gameObject.tag == "GoodDoor")
        {

            StartCoroutine(GoodDoorWait());

        }
        if (other.gameObject.tag == "Trash")
        {

            StartCoroutine(BottleWait());
        }
        if (other.gameObject.tag == "badBag")
        {

            StartCoroutine(BundleBuyWait());
        }
        if (other.gameObject.tag == "Finish")
        {


            StartCoroutine(GameFinishWait());

        }
        if (other.gameObject.tag == "Npc")
        {

            StartCoroutine(NPCWait());
        }
        if (other.gameObject.tag == "clown")
        {
            // Shows costume 4, hides the default and starts its walk. The next three tags do the
            // same with indices 1 to 3. No costume is hidden here, so touching a second one leaves
            // both shown.
            Dresses[4].SetActive(true);
            Dresses[0].SetActive(false);
            PlayerAnim[4].SetBool("walk", true);
            statusText.text = "小丑";
            statusText.color = Color.red;
        }
        if (other.gameObject.tag == "gamer")
        {
            Dresses[1].SetActive(true);
            Dresses[0].SetActive(false); PlayerAnim[1].SetBool("walk", true);
            statusText.text = "玩家";
            statusText.color = Color.red;
        }
        if (other.gameObject.tag == "astronaut")
        {
            Dresses[2].SetActive(true);
            Dresses[0].SetActive(false); PlayerAnim[2].SetBool("walk", true);
            statusText.text = "宇航员";
            statusText.color = Color.red;
        }
        if (other.gameObject.tag == "racer")
        {
            Dresses[3].SetActive(true);
            Dresses[0].SetActive(false); PlayerAnim[3].SetBool("walk", true);
            statusText.text = "比赛者";
            statusText.color = Color.red;
        }
        if (other.gameObject.tag == "opera")
        {
            // A gate applies its operation with gate.number as the operand.
            OperationType gate = other.GetComponent<OperationType>();

            // A gate applies only once, because it switches itself off at the end of this branch.
            if (!gate.active)
                return;

            if (gate.type == type_operation.add)
            {
                levelCash = levelCash + gate.number;
                StartCoroutine(WinparticleWait());
                totalCash.text = levelCash.ToString();
            }
            else if (gate.type == type_operation.decrease)
            {
                levelCash = levelCash - gate.number;
                StartCoroutine(loseparticleWait());
                // At zero or below the run stops and failure is reported at once. isComplete keeps
                // Update and steering from going on, so the failure is not reported again.
                if (levelCash <= 0)
                {

                    spline.followSpeed = 0f;
                    isComplete = true;
                    UiManager.instance.playerfail();
                    totalCash.text = levelCash.ToString();
                }
                else
                {
                    totalCash.text = levelCash.ToString();
                }

            }

            else if (gate.type == type_operation.multi)
            {
                // Multiplication has no failure check afterwards.
                levelCash *= gate.number;
                StartCoroutine(WinparticleWait());
                totalCash.text = levelCash.ToString();
            }
            else if (gate.type == type_operation.div)
            {
                // Integer division truncates: 7 / 2 gives 3, and 1 / 2 gives 0, which then fails
                // the run below. A number of 0 throws DivideByZeroException.
                levelCash /= gate.number;
                StartCoroutine(loseparticleWait());
                if (levelCash <= 0)
                {

                    spline.followSpeed = 0f;
                    isComplete = true;
                    UiManager.instance.playerfail();
                    totalCash.text = levelCash.ToString();
                }
                else
                {
                    totalCash.text = levelCash.ToString();
                }
            }
            else if (gate.type == type_operation.taxes)
            {
                // Removes gate.number percent with integer arithmetic. For example, 50 at 10 drops
                // by 5 to 45, while 5 at 10 drops by 50 / 100 = 0 and stays 5.
                levelCash -= (levelCash * gate.number / 100);
                if (levelCash <= 0)
                {
                    spline.followSpeed = 0f;
                    isComplete = true;
                    UiManager.instance.playerfail();
                    totalCash.text = levelCash.ToString();
                }
                else
                {
                    totalCash.text = levelCash.ToString();
                }
            }
            else if (gate.type == type_operation.rdm_taxes)
            {
                // Adds gate.number percent the same way. For example, 40 at 25 gains 10, giving
                // 50.
                levelCash += (levelCash * gate.number / 100);
                totalCash.text = levelCash.ToString();
            }
            else if (gate.type == type_operation.fls)
            {
                // A fixed loss of 2. This follows the same failure path as subtraction.
                levelCash -= 2;
                if (levelCash <= 0)
                {
                    spline.followSpeed = 0f;
                    isComplete = true;
                    UiManager.instance.playerfail();
                    totalCash.text = levelCash.ToString();
                }
                else
                {
                    totalCash.text = levelCash.ToString();
                }
            }
            else if (gate.type == type_operation.tr)
            {
                // A fixed gain of 2, with no failure check.
                levelCash += 2;
                totalCash.text = levelCash.ToString();
            }

            // Disabling the paired gate as well means only one gate of a pair can ever apply.
            gate.active = false;

            if (gate.other_collider != null)
            {
                gate.other_collider.active = false;
            }


        }
    }

    /// <summary>
    /// Each effect coroutine shares one particle system, so if they overlap, the earliest Stop ends
    /// the effect for all of them.
    /// </summary>
    IEnumerator WinparticleWait()
    {
        cashParticleWin.Play();
        yield return new WaitForSeconds(0.3f);
        cashParticleWin.Stop();
    }
    IEnumerator loseparticleWait()
    {
        cashParticleLoose.Play();
        yield return new WaitForSeconds(0.3f);
        cashParticleLoose.Stop();
    }
    /// <summary>
    /// Each of these four coroutines waits 0.08 s, then sets the local y to a fixed height while
    /// keeping x and z.
    /// </summary>
    IEnumerator down()
    {
        yield return new WaitForSeconds(0.08f);
        transform.localPosition = new Vector3(transform.localPosition.x, -0.358f, transform.localPosition.z);
    }
    IEnumerator downtohip()
    {
        yield return new WaitForSeconds(0.08f);
        transform.localPosition = new Vector3(transform.localPosition.x, -0.531f, transform.localPosition.z);
    }
    IEnumerator downtopelvis()
    {
        yield return new WaitForSeconds(0.08f);
        transform.localPosition = new Vector3(transform.localPosition.x, -0.809f, transform.localPosition.z);
    }
    IEnumerator backtofull()
    {
        yield return new WaitForSeconds(0.08f);
        transform.localPosition = new Vector3(transform.localPosition.x, -0.044f, transform.localPosition.z);
    }
    IEnumerator CashWait()
    {
        cashParticleWin.Play();
        // The cash change happens before the wait, so a quick run of pickups counts each one right
        // away.
        levelCash++;

        yield return new WaitForSeconds(0.3f);
        cashParticleWin.Stop();
    }

    IEnumerator GoodDoorWait()
    {
       

        cashParticleWin.Play();
        plus20Text.SetActive(true);
        // Adds 15 while showing plus20Text for 0.3 s.
        levelCash += 15 ;
        yield return new WaitForSeconds(0.3f);
        plus20Text.SetActive(false);
        cashParticleWin.Stop();
    }
    IEnumerator DressChangeWait()
    {
        Debug.Log("good");
        yield return new WaitForSeconds(0.3f);
    }
    IEnumerator BundleWait()
    {
        plus5Text.SetActive(true);
        cashParticleWin.Play();
        // Adds 5 and shows plus5Text for 0.5 s.
        levelCash = levelCash + 5;

        yield return new WaitForSeconds(0.5f);
        plus5Text.SetActive(false);
        cashParticleWin.Stop();
    }
    IEnumerator MachineWait()
    {
        plus20Text.SetActive(true);
        cashParticleWin.Play();
        // Adds 20 and shows plus20Text for 0.5 s.
        levelCash = levelCash + 20;

        yield return new WaitForSeconds(0.5f);
        plus20Text.SetActive(false);
        cashParticleWin.Stop();
    }
    IEnumerator MachineLossWait()
    {
        minus20Text.SetActive(true);
        cashParticleLoose.Play();
        // Subtracts 20. Only a result below zero fails the run, through Update; exactly 0 does
        // not.
        levelCash = levelCash -20;

        yield return new WaitForSeconds(0.5f);
        minus20Text.SetActive(false);
        cashParticleLoose.Stop();
    }

    IEnumerator BadDoorWait()
    {
        minus20Text.SetActive(true);
        cashParticleLoose.Play();
        // Subtracts 15 while showing minus20Text for 0.5 s.
        levelCash = levelCash - 15;

        yield return new WaitForSeconds(0.5f);
        minus20Text.SetActive(false);
        cashParticleLoose.Stop();
    }
    /// <summary>
    /// Ends the run and reports a win or a loss. All of its work runs before the only yield, so the
    /// result is decided in the frame it starts.
    /// </summary>
    IEnumerator GameFinishWait()
    {
        MoneyParent.SetActive(false);
        isComplete = true;
        spline.followSpeed = 0f;
        gaugeImg.transform.parent.gameObject.SetActive(false);
        statusText.gameObject.SetActive(false);
        // Above 30 is a win and above 80 also opens the door. For example, 50 wins with the door
        // shut, 90 wins and opens it, and exactly 30 fails.
        if (levelCash > 30)
        {
            if(levelCash >80)
            {
                DoorAnim.SetTrigger("Open");
            }
            levelCompleteParticle.Play();
            PlayerAnim[0].SetBool("victory", true);
            PlayerAnim[1].SetBool("victory", true);
            PlayerAnim[2].SetBool("victory", true);
            PlayerAnim[3].SetBool("victory", true);
            PlayerAnim[4].SetBool("victory", true);
            UiManager.instance.LevelComplete();
        }
        else
       {
            PlayerAnim[0].SetBool("fail", true);
            PlayerAnim[1].SetBool("fail", true);
            PlayerAnim[2].SetBool("fail", true);
            PlayerAnim[3].SetBool("fail", true);
            PlayerAnim[4].SetBool("fail", true);
            UiManager.instance.playerfail();
        }
        yield return new WaitForSeconds(0.2f);
       
    }

    IEnumerator BottleWait()
    {
        cashParticleLoose.Play();
        // Subtracts 1 with a 0.5 s effect.
        levelCash = levelCash - 1;

        yield return new WaitForSeconds(0.5f);
        cashParticleLoose.Stop();
    }
    IEnumerator NPCWait()
    {
        minus10Text.SetActive(true);
        cashParticleLoose.Play();
        levelCash = levelCash - 10;
        // The bad flag is raised on animators 0 and 1 only and cleared after 0.5 s, along with the
        // -10 text.
        PlayerAnim[0].SetBool("bad", true);
        PlayerAnim[1].SetBool("bad", true);

        yield return new WaitForSeconds(0.5f);
        PlayerAnim[0].SetBool("bad", false);
        PlayerAnim[1].SetBool("bad", false);
        minus10Text.SetActive(false);
        cashParticleLoose.Stop();
    }
    IEnumerator BundleBuyWait()
    {
        minus5Text.SetActive(true);
        cashParticleLoose.Play();
        // Subtracts 5. The minus5Text stays up for 1 s, longer than the other pickups.
        levelCash = levelCash - 5;

        yield return new WaitForSeconds(1f);
        minus5Text.SetActive(false);

        cashParticleLoose.Stop();
    }
}
