/*
 * Spins a transform around its z axis, one full turn at a time. Update moves the angle while
 * rotating. At a full turn the angle resets to zero, and rotation then stops, carries on at once,
 * or pauses in a coroutine for m_LoopInterval seconds, depending on the loop settings. StopRotate
 * halts the spin and cancels a pending pause, optionally resetting the angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SelbeRix.UI
{
    public class UIRotationAnimation : MonoBehaviour
    {
        enum Orientation
        {
            CCW,
            CW
        }
        [SerializeField]
        Transform m_Target;
        [SerializeField]
        Orientation m_Orientation = Orientation.CW;
        [SerializeField]
        float m_Speed = 5f;
        [SerializeField]
        bool m_Loop = false;
        [SerializeField]
        float m_LoopInterval = 0f;
        [SerializeField]
        private bool m_RotateOnStart;

        bool rotating = false;
        Vector3 currAngle = Vector3.zero;
        Coroutine nextCoroutine;

        void Start()
        {
            if(m_Target == null)
            {
                m_Target = transform;
            }
            // x and y come from the target's current rotation and are kept. Only z is animated.
            currAngle = m_Target.localEulerAngles;
            if (m_RotateOnStart)
                StartRotate();
        }

        IEnumerator Next(float delay)
        {
            yield return (new WaitForSeconds(delay));
            // z is reset again after the pause, before rotation resumes.
            currAngle.z = 0;
            m_Target.transform.localEulerAngles = currAngle;
            rotating = true;
        }


        void Update()
        {
            if (rotating)
            {
                // Speed is in degrees per sixtieth of a second: 5 gives 300 degrees a second, one
                // turn every 1.2 seconds.
                float delta = m_Speed * Time.deltaTime * 60f;
                // CCW adds to z and CW subtracts from it.
                currAngle.z = m_Orientation == Orientation.CCW ? (currAngle.z + delta) : (currAngle.z - delta);
                if (currAngle.z >= 360f || currAngle.z <= -360)
                {
                    // The angle snaps to exactly zero, so any overshoot past the full turn is
                    // dropped.
                    currAngle.z = 0;
                    if(!m_Loop)
                    {
                        rotating = false;
                    }else
                    {
                        if(m_LoopInterval > 0)
                        {
                            rotating = false;
                            nextCoroutine = StartCoroutine(Next(m_LoopInterval));
                        }
                    }
                }
                m_Target.transform.localEulerAngles = currAngle;
            }
        }

        public void StartRotate()
        {            
            rotating = true;
        }

        public void StopRotate(bool reset = true)
        {
            rotating = false;
            if(nextCoroutine != null)
            {
                StopCoroutine(nextCoroutine);
            }
            // With reset false the angle is kept, so StartRotate resumes from there.
            if (reset)
            {
                currAngle.z = 0;
                m_Target.transform.localEulerAngles = currAngle;
            }
        }
    }
}
