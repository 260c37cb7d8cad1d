/*
 * Cuts regions out of two atlas textures, given rectangles as fractions of the atlas. GetSprite
 * wraps a region of the icon atlas in a new Sprite. GetTexture copies a region of the other atlas
 * into a new standalone texture.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Cachna vytvorene sprite atd.
    /// </summary>
    public class CSpriteCache : CMonoBehaviour
    {
        [Tooltip("Povinne. Atlas textur"), SerializeField]
        private Texture2D atlasTexture;

        [Tooltip("Povinne. Atlas ikon"), SerializeField]
        private Texture2D atlasSpriteTexture;

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        public Sprite GetSprite(Rect pSpriteRect)
        {
            // Rect values are fractions of the atlas, so they are scaled to pixels; e.g. x 0.25 on
            // a 1024-wide atlas becomes 256.
            pSpriteRect.x *= atlasSpriteTexture.width;
            pSpriteRect.y *= atlasSpriteTexture.height;
            pSpriteRect.width *= atlasSpriteTexture.width;
            pSpriteRect.height *= atlasSpriteTexture.height;
            return Sprite.Create(atlasSpriteTexture, pSpriteRect, new Vector2(0.5f, 0.5f));
        }

        virtual public Texture2D GetTexture(Rect pTextureRect)
        {
            pTextureRect.x *= atlasTexture.width;
            pTextureRect.y *= atlasTexture.height;
            pTextureRect.width *= atlasTexture.width;
            pTextureRect.height *= atlasTexture.height;
            // Sizes and offsets are truncated to whole pixels, and GetPixels needs the atlas to be
            // readable.
            Texture2D texture = new Texture2D((int) pTextureRect.width, (int) pTextureRect.height);
            Color[] pixels = atlasTexture.GetPixels(
                (int) pTextureRect.x,
                (int) pTextureRect.y,
                (int) pTextureRect.width,
                (int) pTextureRect.height);
            texture.SetPixels(pixels);
            // Apply uploads the copied pixels to the GPU; without it the new texture would not
            // show them.
            texture.Apply();
            return texture;
        }
    }
}
