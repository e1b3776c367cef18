/*
 * Drives an enemy that attacks at random intervals. Start finds the Animator and the HumanStriker
 * child and switches the striker off. Each Update counts a timer down; when it expires and no
 * attack is running, an attack begins with fresh random damage and a new interval.
 * UpdateAnimations then cross-fades to the chosen state and keeps the striker active only while an
 * attack is flagged. It also tints the global fog by the player's health.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class NeganType : MonoBehaviour
    {
        private Animator mainAnimator;
        private int cullingProtectionCounter;
        private string animationName = GeneralDefines.ANIMATION_IDLE_NORMAL;
        private float transitionDuration = 0.1f;
        private float normalizedTime = 1f;
        private bool doingAnAttack;
        private ActorStrikerType HumanStriker;
        private float counterBetweenHits = 22;
        void Start()
        {
            this.mainAnimator = this.GetComponent<Animator>();

            // Throws in Start if no descendant is named HumanStriker or it lacks ActorStrikerType,
            // since the search result is used without a null check.
            this.HumanStriker = SystemFunctions.GetTransformInChildsByName(this.transform, "HumanStriker").GetComponent<ActorStrikerType>();
            this.HumanStriker.gameObject.SetActive(false);

            // The integer Random.Range excludes its upper bound, so the first attack waits 2.2 or
            // 3.2 seconds.
            counterBetweenHits = Random.Range(2,4) + 0.2f;
        }
        void Update()
        {
            this.animationName = GeneralDefines.ANIMATION_IDLE_NORMAL;

            // The timer keeps running during an attack and may go negative; it is only tested
            // while no attack is flagged.
            bool activated = this.counterBetweenHits <= 0;
            if (activated && !this.doingAnAttack)
            {
                this.doingAnAttack = true;
                this.animationName = GeneralDefines.ANIMATION_ATTACK_3;

                // The next interval is 2.2 to 8.2 seconds, and damage is an integer from 100 to
                // 399.
                this.counterBetweenHits = Random.Range(2, 9) + 0.2f;

                this.HumanStriker.damage = Random.Range(100, 400);
            }

            if (this.doingAnAttack)
            {
                this.animationName = GeneralDefines.ANIMATION_ATTACK_3;
            }

            counterBetweenHits -= Time.deltaTime;

            this.UpdateAnimations();
        }

        private void UpdateAnimations()
        {
            AnimatorStateInfo info = this.mainAnimator.GetCurrentAnimatorStateInfo(0);
            if (!this.mainAnimator.IsInTransition(0))
            {
                // The flag is cleared on the first frame the animator sits in the attack state
                // outside a transition, so the next Update chooses idle again.
                if (info.IsName(animationName))
                {
                    this.doingAnAttack = false;
                }
                else
                {
                    mainAnimator.CrossFade(animationName, transitionDuration);
                }
            }
            this.HumanStriker.gameObject.SetActive(this.doingAnAttack);

            if (HumanType.Singleton)
            {
                // Assumes health from 0 to 100. At 100 the density is 0.1 with black fog; at 50 it
                // is 0.4 with a half-red colour; at 0 it is 0.7 and fully red.
                float healthNormalized = 1 - HumanType.Singleton.Health / 100f;
                RenderSettings.fogDensity = 0.1f + healthNormalized * 0.6f;
                RenderSettings.fogColor = Color.Lerp(Color.black, Color.red, healthNormalized);
            }
        }
    }
}
