using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Pouziva su pro optimalizaci animator parametru - zbytecne by se volalo pokazde
    /// Animator.StringToHash(...) (tools.pdf <- Better Scripting Performace - Compare String against other things)
    /// Napr: "_animator.SetTrigger("Attack");" -> "_animator.SetTrigger(Animations.Attack);"
    /// </summary>
    public static class Animations
    {
        /// <summary>
        /// The name is kept as a string for code that needs it. Shoot hashes this same field, so
        /// the two cannot drift apart.
        /// </summary>
        public static readonly string ShootS = "Shoot";

        /// <summary>
        /// Hashes are computed once when the class loads. Pass these ints to Animator setters
        /// instead of strings.
        /// </summary>
        public static readonly int Idle = Animator.StringToHash("Idle");
        public static readonly int Walk = Animator.StringToHash("Walk");
        public static readonly int Attack = Animator.StringToHash("Attack");
        public static readonly int Run = Animator.StringToHash("Run");
        public static readonly int Eat = Animator.StringToHash("Eat");
        public static readonly int Swing = Animator.StringToHash("Swing");
        public static readonly int Dig = Animator.StringToHash("Dig");
        public static readonly int Shoot = Animator.StringToHash(ShootS);
        public static readonly int StartShoot = Animator.StringToHash("StartShoot");
        public static readonly int Throw = Animator.StringToHash("Throw");
        public static readonly int Climb = Animator.StringToHash("Climb");
        public static readonly int Climbing = Animator.StringToHash("Climbing");
    }
}
