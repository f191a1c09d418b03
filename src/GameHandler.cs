using UnityEngine;

public class GameHandler : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every handler and read directly by mobs to check whether the
    /// round has stopped.
    /// </summary>
    public static GAMESTATES gameState;
    //How the parent and the child inquire for changing in game speed, damage, etc
    //Each script that needs information require a function to a "virtual GameHandler". The child should override the function to inquire values differently
    public virtual string GetTime()
    {
        return null;
    }

    public virtual string GetAmmunition()
    {
        return null;
    }

    public virtual float GetDefaultMoveSpeed()
    {
        return 0;
    }

    public virtual void DestroyMob(int id)
    {

    }

    public virtual void TransformMob(int id)
    {

    }

    public virtual void Wait()
    {

    }

    public virtual void Stop(bool victory)
    {

    }

    public virtual void Play()
    {

    }

    public virtual void Replay()
    {

    }

    public virtual void Exit()
    {

    }

    public virtual bool IsLoading()
    {
        return false;
    }

    /// <summary>
    /// Order of a round: NEW at scene start, WAIT until play begins, PLAY, then STOP until replay
    /// or exit.
    /// </summary>
    public enum GAMESTATES
    {
        NEW,
        WAIT,
        PLAY,
        STOP
    }
}
