/*
 * Moves this object along a Curvy spline from InitialF toward its end at Speed, and raises
 * overEvents once it gets near the end. StartMove, run from Start or ReStart, resets the position
 * parameter, waits for the spline to initialize, snaps the object to the start point and then
 * enables movement. Each frame, whichever of Update, LateUpdate or FixedUpdate UpdateIn selects
 * calls doUpdate. In play mode doUpdate advances the parameter with MoveFast and sets the world
 * position; in edit mode it only keeps the object at the start point.
 */
using FluffyUnderware.Curvy;
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using System;

[ExecuteInEditMode]
[Obsolete("Use SplineController instead!")]
public class FlyFollowSpline : MonoBehaviour
{
    public CurvySplineBase Spline;
    public CurvyClamping Clamping;
    [Range(0, 1f)]
    public float InitialF;
    public float TF
    {
        get { return mTF; }
        set { mTF = value; }
    }
    /// <summary>
    /// Dir maps Forward to +1 or -1; setting zero or any positive value means forward.
    /// </summary>
    public int Dir
    {
        get
        {
            return Forward ? 1 : -1;
        }
        set
        {
            bool fflag = value >= 0;
            if (fflag != Forward)
            {
                Forward = fflag;
            }
        }
    }
    public float Speed;
    public CurvyUpdateMethod UpdateIn;
    public bool needTransformPointFlag = true;

    float mTF = 0;
    bool isMoving;
    public bool Forward = true;
    Transform mTransform;
    Vector3 targetPos;
    Vector3 targetTan;
    Vector3 targetUp;
    public UnityEvent overEvents = new UnityEvent();
    public void Start()
    {
        StartCoroutine(StartMove());
    }
    [ContextMenu("Test")]
    public void ReStart()
    {
        StartCoroutine(StartMove());
    }
    public void MoveOver()
    {
        if (overEvents!=null)
        {
            overEvents.Invoke();
        }
        isMoving = false;
    }
    IEnumerator StartMove()
    {
        mTF = InitialF;
        // Speed is forced to be non-negative because direction is carried by Forward and Dir, not
        // by the sign of Speed.
        Speed = Mathf.Abs(Speed);
        mTransform = transform;
        if (Spline)
        {
            // isMoving stays false until this wait ends, so doUpdate does nothing in the meantime.
            while (!Spline.IsInitialized)
                yield return null;
            InitPosAndRot();
        }
        isMoving = true;
    }

    void Update()
    {
        if (UpdateIn == CurvyUpdateMethod.Update)
        {
            doUpdate();
        }

    }

    void LateUpdate()
    {
        if (UpdateIn == CurvyUpdateMethod.LateUpdate)
        {
            doUpdate();
        }
    }

    void FixedUpdate()
    {
        if (UpdateIn == CurvyUpdateMethod.FixedUpdate)
        {
            doUpdate();
        }
    }


    void doUpdate()
    {
        if (!isMoving)
        {
            return;
        }
        if (Spline && Spline.IsInitialized)
        {
            if (Application.isPlaying)
            {
                var Dir1 = Dir;
                
                // MoveFast moves mTF by Speed * deltaTime in direction Dir1, applying Clamping at
                // the ends. Dir1 is passed by reference, so any change MoveFast makes to it is
                // written back to Forward below. Only the position is applied to the transform;
                // the tangent and up vectors are not used.
                Spline.MoveFast(ref mTF, ref Dir1, Speed * Time.deltaTime, Clamping);
                getInterpolatedSourcePosition(Spline, mTF, out targetPos, out targetTan, out targetUp);
                
                transform.position = targetPos;

                Dir = Dir1;
                // Any parameter of 0.99 or more counts as arrival. MoveOver clears isMoving, so
                // overEvents fire once per run until ReStart is called.
                if(mTF >= 0.99f)
                {
                    MoveOver();
                }
            }
            else
            {
                InitPosAndRot();
            }
        }

    }
    void getInterpolatedSourcePosition(CurvySplineBase spline, float tf, out Vector3 position, out Vector3 tangent, out Vector3 up)
    {
        position = spline.Interpolate(tf);
        tangent = spline.GetTangent(tf, position);
        up = spline.GetOrientationUpFast(tf);
        // When the flag is set, the position, tangent and up vector are converted through the
        // spline's own transform before use.
        if (needTransformPointFlag)
        {
            position = spline.transform.TransformPoint(position);
            tangent = spline.transform.TransformDirection(tangent);
            up = spline.transform.TransformDirection(up);
        }

        
    }

    void InitPosAndRot()
    {
        if (!Spline)
            return;
        getInterpolatedSourcePosition(Spline, InitialF,out targetPos, out targetTan, out targetUp);
        mTransform.position = targetPos;
    }
}
