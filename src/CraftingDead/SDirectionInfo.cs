namespace CraftingDead
{
    /// <summary>
    /// How a block is turned: the side it faces, the side the player built it from, and its tilt.
    /// </summary>
    public struct SDirectionInfo
    {
        public EDirection direction;
        public EDirection frontSide;
        public ERotation rotationX;
        public ERotation rotationZ;

        public static readonly SDirectionInfo defaultDirection = new SDirectionInfo(EDirection.Front, EDirection.Front, ERotation.R0, ERotation.R0);

        public SDirectionInfo(EDirection pDirection, EDirection pFrontSide, ERotation pRotationX, ERotation pRotationZ)
        {
            direction = pDirection;
            frontSide = pFrontSide;
            rotationX = pRotationX;
            rotationZ = pRotationZ;
        }
    }
}
