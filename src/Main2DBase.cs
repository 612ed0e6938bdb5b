/*
 * An abstract MonoBehaviour base that exposes the latest awakened screen through a static instance
 * and declares its main UI clip and modal manager. Subclasses that override Awake must call the
 * base version.
 */
using System;
using pumpkin.display;

public abstract class Main2DBase : UnityEngine.MonoBehaviour
{
    public static Main2DBase baseInstance { get; protected set; }

    public System.Action dogSystemAction = null;
    public System.Action changeRideAction = null;


    virtual protected void Awake()
    {
        baseInstance = this;
    }

    public abstract MainUIMovieClip baseUIMovieClip { get; }
    public abstract CommonModalManager baseModalManager { get; }

}
