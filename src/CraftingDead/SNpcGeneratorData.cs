namespace CraftingDead
{
    /// <summary>
    /// How an NPC type is generated: from which day (level), with what weight among its category,
    /// and for enemies one more value.
    /// </summary>
    public struct SNpcGeneratorData
    {
        public int level;
        public float probability;
        public float value;
        public bool isEnemy;

        public SNpcGeneratorData(int pLevel, float pProbability, bool pIsEnemy) : this(pLevel, pProbability, 0f, pIsEnemy)
        {
        }

        public SNpcGeneratorData(int pLevel, float pProbability, float pValue, bool pIsEnemy)
        {
            level = pLevel;
            probability = pProbability;
            value = pValue;
            isEnemy = pIsEnemy;
        }
    }
}
