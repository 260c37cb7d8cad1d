namespace CraftingDead
{
    /// <summary>
    /// Movement and action states, from None (0) to Dead (7).
    /// </summary>
    public enum EMovingState
    {
        None,
        Standing,
        Walking,
        Running,
        Eating,
        Following,
        Attacking,
        Dead,
    }
}
