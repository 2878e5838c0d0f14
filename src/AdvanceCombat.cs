/*
 * The harder variant of the swipe duel in Combat. The enemy strikes three times per defend phase,
 * and the player's attack is judged more in the enemy's favour. Only the attack judgment changes.
 * Swipe capture, timing, the defend check and the switching between phases all stay in Combat, and
 * Combat's EvaluateSwipe calls this do_attack for each valid swipe made while attacking. The enemy
 * guard here reaches one zone further on each side than in Combat. When that extra reach is what
 * stops the strike, the covering guard animation is played at once before the parry is reported.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvanceCombat : Combat {

    /// <summary>
    /// Does the same setup as Combat's Start, but sets the combo counts first so the very first
    /// defend phase already lasts three enemy strikes. Both counts are needed: DefShowParry and
    /// DefShowHit refill NumberOfEnemyAttacks from DefaultNumberOfEnemyAttacks once it drops to
    /// zero.
    /// </summary>
    private void Start () {
        NumberOfEnemyAttacks = 3;
        DefaultNumberOfEnemyAttacks = 3;
        // The 1f factor forces float division, so the slider gets a 0 to 1 fraction. For example,
        // 70 of 100 gives 0.7, where integer division would give 0.
        PlayerHealthBar.value = GameManager.instance.GetPlayerHealth() / (GameManager.instance.GetPlayerMaxHealth() * 1f);
        PlayerHealthBarText.text = (GameManager.instance.GetPlayerHealth() + "/" + GameManager.instance.GetPlayerMaxHealth());
        EnemyHealthBar.value = CombatManager.instance.GetEnemyHealth() / (CombatManager.instance.GetEnemyMaxHealth() * 1f);
        EnemyHealthBarText.text = (CombatManager.instance.GetEnemyHealth() + "/" + CombatManager.instance.GetEnemyMaxHealth());
        // Combat.Update does nothing while this is true, until PreapereToFight sees the first tap
        // and clears it.
        GameManager.instance.Pause = true;
        HideText();
        // The coroutine ends by raising CanChangePose. Update then runs ChangePose, which opens a
        // defend phase first because attack starts false.
        StartCoroutine("PreapereToFight");
    }

    /// <summary>
    /// Reads the swipe's start zone (1 to 9, or 0 for the middle) and its direction, then compares
    /// them with the enemy guard held in the animator's "def" integer. Each zone accepts one
    /// direction, pointing inward from its edge. Any other direction, or zone 0, sets WrongMove;
    /// Timer reports it and the turn goes to defence without damage. With the right direction, a
    /// guard equal to the zone or one below it parries. A guard one step further on either side
    /// also parries, after snapping to the covering pose. Any other guard takes the hit. Example:
    /// guard 5 blocks zones 4 to 7 and is hit from zones 1, 2, 3, 8 and 9.
    /// </summary>
    protected override void do_attack()
    {
        string direction = getDirection();
        int position=getPosition();
        if (position == 1)
        {
            // Zone 1, the bottom quarter of the left third, accepts only UpRight, which
            // getDirection gives for angles above 22.5 and up to 67.5 degrees.
            if (direction == "UpRight")
            {
                if (animator.GetInteger("def") == 1)
                {
                    // Guard 1 covers zones 1 and 2, so it meets this strike directly.
                    AtcShowParry();
                }
                else if (animator.GetInteger("def") == 2)
                {
                    //Play def1 instantly and then show that u blocked it
                    animator.Play("def1 0");
                    // Guard 2 sits one zone too high, yet it still parries. Because of the pose
                    // jump just above, the parry is shown from the def1 guard, the one that covers
                    // zone 1.
                    AtcShowParry();
                }
                else
                {
                    // Guards 3 to 8 are too far away. AtcShowHit damages the enemy and passes the
                    // turn to defence.
                    AtcShowHit();
                }
            }
            else
            {
                // A wrong direction only raises the flag. Timer shows the message and the turn
                // passes with no damage to either side.
                WrongMove = true;
            }
        }
        else
        {
            if (position == 2)
            {
                // Zones 2 and 3, the middle two quarters of the left third, both need a Right
                // swipe, meaning an angle between -22.5 and 22.5 degrees.
                if (direction == "Right")
                {
                    // Zone 2 parries guards 1 to 3 in all and is hit by guards 4 to 8.
                    if (animator.GetInteger("def") == 1 || animator.GetInteger("def") == 2)
                    {
                        AtcShowParry();
                    }
                    else if (animator.GetInteger("def") == 3)
                    {
                        //Play def2 instantly and then show that u blocked it
                        animator.Play("def2 0");
                        // Guard 3 is snapped back to the def2 pose, which covers zones 2 and 3.
                        AtcShowParry();
                    }
                    else
                    {
                        // Reached only for guards 4 to 8.
                        AtcShowHit();
                    }
                }
                else
                {
                    WrongMove = true;
                }
            }
            else
            {
                if (position == 3)
                {
                    // Zone 3 has the widest lower reach on the left edge: guards 2 and 3 block
                    // directly, and guards 4 and 1 block after a snap, so guards 1 to 4 parry.
                    if (direction == "Right")
                    {
                        if (animator.GetInteger("def") == 2 || animator.GetInteger("def") == 3)
                        {
                            AtcShowParry();
                        }
                        else if (animator.GetInteger("def") == 4)
                        {
                            //Play def3 instantly and then show that u blocked it
                            animator.Play("def3 0");
                            AtcShowParry();
                        }
                        else if (animator.GetInteger("def") == 1)
                        {
                            //Play def2 instantly and then show that u blocked it
                            animator.Play("def2 0");
                            AtcShowParry();
                        }
                        else
                        {
                            // Guards 5 to 8 let the hit through here.
                            AtcShowHit();
                        }
                    }
                    else
                    {
                        WrongMove = true;
                    }
                }
                else
                {
                    if (position == 4)
                    {
                        // Zone 4, the top quarter of the left third, needs DownRight, an angle
                        // from -67.5 to -22.5 degrees.
                        if (direction == "DownRight")
                        {
                            // Guards 2 to 5 parry here; guards 1, 6, 7 and 8 are hit.
                            if (animator.GetInteger("def") == 3 || animator.GetInteger("def") == 4)
                            {
                                AtcShowParry();
                            }
                            else if (animator.GetInteger("def") == 2)
                            {
                                //Play def3 instantly and then show that u blocked it
                                animator.Play("def3 0");
                                AtcShowParry();
                            }
                            else if (animator.GetInteger("def") == 5)
                            {
                                //Play def4 instantly and then show that u blocked it
                                animator.Play("def4 0");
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
                    {
                        if (position == 5)
                        {
                            // Zone 5, the top quarter of the middle third, needs a straight Down
                            // swipe. Guards 3 to 6 parry it.
                            if (direction == "Down")
                            {
                                if (animator.GetInteger("def") == 4 || animator.GetInteger("def") == 5)
                                {
                                    AtcShowParry();
                                }
                                else if (animator.GetInteger("def") == 3)
                                {
                                    //Play def4 instantly and then show that u blocked it
                                    animator.Play("def4 0");
                                    AtcShowParry();
                                }
                                else if (animator.GetInteger("def") == 6)
                                {
                                    //Play def5 instantly and then show that u blocked it
                                    animator.Play("def5 0");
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
                        {
                            if (position == 6)
                            {
                                // Zone 6, the top quarter of the right third, needs DownLeft.
                                // Guards 4 to 7 parry it and guards 1, 2, 3 and 8 are hit.
                                if (direction == "DownLeft")
                                {
                                    if (animator.GetInteger("def") == 5 || animator.GetInteger("def") == 6)
                                    {
                                        AtcShowParry();
                                    }
                                    else if (animator.GetInteger("def") == 4)
                                    {
                                        //Play def5 instantly and then show that u blocked it
                                        animator.Play("def5 0");
                                        AtcShowParry();
                                    }
                                    else if(animator.GetInteger("def") == 7)
                                    {
                                        //Play def6 instantly and then show that u blocked it
                                        animator.Play("def6 0");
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
                            {
                                if (position == 7)
                                {
                                    // Zone 7 needs Left. Guards 5 to 8 parry and guards 1 to 4 are
                                    // hit.
                                    if (direction == "Left")
                                    {
                                        if (animator.GetInteger("def") == 6 || animator.GetInteger("def") == 7)
                                        {
                                            AtcShowParry();
                                        }
                                        else if (animator.GetInteger("def") == 5)
                                        {
                                            //Play def6 instantly and then show that u blocked it
                                            animator.Play("def6 0");
                                            AtcShowParry();
                                        }
                                        else if (animator.GetInteger("def") == 8)
                                        {
                                            //Play def7 instantly and then show that u blocked it
                                            animator.Play("def7 0");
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
                                {
                                    if (position == 8)
                                    {
                                        // Zone 8 also needs Left. Guards 6 to 8 parry and guards 1
                                        // to 5 are hit.
                                        if (direction == "Left")
                                        {
                                            if (animator.GetInteger("def") == 7 || animator.GetInteger("def") == 8)
                                            {
                                                AtcShowParry();
                                            }
                                            else if(animator.GetInteger("def") == 6)
                                            {
                                                //Play def7 instantly and then show that u blocked it
                                                animator.Play("def7 0");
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
                                    {
                                        // Any value past zone 9 is zone 0, the lower three
                                        // quarters of the middle third. The trailing else flags it
                                        // as a wrong move.
                                        if (position == 9)
                                        {
                                            // Zone 9, the bottom quarter of the right third, needs
                                            // UpLeft. Only guards 7 and 8 parry it.
                                            if (direction == "UpLeft")
                                            {
                                                if (animator.GetInteger("def") == 8)
                                                {
                                                    AtcShowParry();
                                                }
                                                else if (animator.GetInteger("def") == 7)
                                                {
                                                    //Play def8 instantly and then show that u blocked it
                                                    animator.Play("def8 0");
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
                                        WrongMove = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }            
        }
    }
}
