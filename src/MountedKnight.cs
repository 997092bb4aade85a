/*
 * A mounted unit built on BaseUnit that overrides the attack, advance and idle handlers so that a
 * second Animation component for the horse plays alongside the rider's clips. Advance closes the x
 * gap to m_target. Attack deals damage on a timer while the target is in range. Each handler
 * passes control to the other through setState, and a lost target or the end point leads to IDLE.
 */
using UnityEngine;

public class MountedKnight : BaseUnit 
{


    // Animations

    public Animation horseAnimation;
    public AnimationClip horseRunanimation;
    public AnimationClip horseIdleAnimation;
    public AnimationClip horseDieAnimation;
    public AnimationClip horseShake;

    /// <summary>
    /// Range is measured on x only, so a target at any height or depth counts as in range once its
    /// x gap is below attackRange. After each hit m_attackTime is set to attackTime, and a new hit,
    /// a return to ADVANCE or a new target search each wait until that timer is below zero.
    /// </summary>
    public override void handleAttack(float dt)
    {
        if (m_target)
        {
            float d = m_target.transform.position.x - transform.position.x;

            if (Mathf.Abs(d) < attackRange)
            {
                if (m_attackTime < 0.0f)
                {
                    // With int arguments Random.Range excludes the upper bound, so idx indexes a
                    // valid clip whenever the array is non-empty.
                    int idx = Random.Range(0, attackAnimationClip.Length);
                    playAnimation(horseAnimation,horseShake);
                    playAnimation(attackAnimationClip[idx]);

                    Vector3 p0 = animation.transform.position;
                    Vector3 p1 = m_target.getPosition();

                    p1.y = p0.y;

                    // Damage lands at the moment the clips start, not at any later impact point in
                    // the animation.
                    m_target.damage(getActionVal());

                    m_attackTime = attackTime;
                }

            }
            else
            {
                if (m_attackTime < 0.0f)
                {
                    setState(State.ADVANCE);
                }

            }

        }
        else
        {
            if (m_target == null)
            {
                if (m_attackTime < 0.0f)
                {
                    // A new target is searched for only once the attack timer has run out.
                    findTarget();
                }
            }
        }
    }

    /// <summary>
    /// Moves along x toward the target at moveSpeed per second, using sc for the sign of the gap.
    /// Reaching attackRange switches to ATTACK. Example: d = -4, attackRange 2, moveSpeed 3 and dt
    /// 0.1 give sc = -1 and a step of -0.3 on x.
    /// </summary>
    public override void handleAdvance(float dt)
    {
        if (m_target )
        {
            if (! atEndPoint())
            {
                float d = m_target.transform.position.x - transform.position.x;

                if (Mathf.Abs(d) > attackRange)
                {
                    float sc = d > 0.0f ? 1.0f : -1.0f;
                    Vector3 p1 = m_target.getPosition();
                    // p1 takes the unit's own z, so the target's depth offset is left out of the
                    // facing point passed to lookAt2.
                    p1.z = transform.position.z;

                    lookAt2(p1);
				
                    transform.position += new Vector3(sc, 0.0f, 0.0f) * moveSpeed * dt;

                    playAnimation(runAnimation);
                    playAnimation(horseAnimation,horseRunanimation);

                    // Runs after the step, so it acts on the newly moved position.
                    restrictMovement();
                }
                else
                {
                    setState(State.ATTACK);
                }
            }
            else 
            {
                setState(State.IDLE);
            }
        }
        else
        {
            setState(State.IDLE);
        }
    }

    public override void handleIdle()
    {
        base.handleIdle();

        // The horse idle clip plays only when noTarget is true, after the base idle logic has run.
        if (noTarget())
        {
            playAnimation(horseAnimation,horseIdleAnimation);
        }

    }
}
