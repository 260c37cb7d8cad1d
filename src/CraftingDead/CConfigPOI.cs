/*
 * Plain data holders for POI placement. SPoiPosInfo keeps a 2D minimum and maximum limit. SPoiInfo
 * ties a POI name to a biome and a probability that CConfigTerrain.GetRandomPoi draws against.
 */
namespace CraftingDead
{
    using UnityEngine;

    public struct SPoiPosInfo
    {
        public CPosition2 limitMin;
        public CPosition2 limitMax;

        public SPoiPosInfo(CPosition2 pLimitMin, CPosition2 pLimitMax)
        {
            this.limitMin = pLimitMin;
            this.limitMax = pLimitMax;
        }

        public static readonly SPoiPosInfo empty = new SPoiPosInfo();
    }

    public struct SPoiInfo
    {
        public EBiomeType biome;
        public string name;
        public float probability;

        public SPoiInfo(EBiomeType pBiomeType, string pName, float pProbability)
        {
            this.biome = pBiomeType;
            this.name = pName;
            this.probability = pProbability;
        }
    }
}
