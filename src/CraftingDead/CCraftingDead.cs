namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// The game's own singleton, alive across scenes: the saved worlds and analytics.
    /// </summary>
    [CSingleton(true)]
    public class CCraftingDead : CSingleton<CCraftingDead>
    {
        public enum EGameMode
        {
            None,
            SurvivalMode,
            CreativeMode,
            EditorPoi,
            EditorMap
        }

        public CStorage storage { get; private set; }
        public GoogleAnalyticsV3 ga { get; private set; }

        protected override void Init()
        {
            storage = new CStorage();
            ga = gameObject.AddComponent<GoogleAnalyticsV3>();
        }
    }
}
