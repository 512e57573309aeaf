/*
 * Two frame-list assets that put one chosen frame onto a display component. ImageSequence sets a
 * sprite on a Unity UI Image, and TextureSequence sets a texture on an NGUI UITexture. Each also
 * keeps a playtime value that these methods never read, and the caller picks the index. Both throw
 * on a null list or an index outside 0..Count-1, with a message naming the asset, target and
 * index, and leave the target unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EVNEVAN.CustomAsset
{
    /// <summary>
    /// ImageSequence 2014/10/8
    /// NGUI 表單為 GameObject裡有UITexture Component
    /// Unity 表單為 GameObject裡挾帶Image Component
    /// List<Sprite>
    /// </summary>
    public class ImageSequence : ScriptableObject
    {
        /*圖序*/
        public List<Sprite> sprites;
        /*播放時間*/
        public float playtime;

        virtual public void SetSprite(UnityEngine.UI.Image target, int index)
        {
           

            // E.g. with 4 sprites, indexes 0 to 3 are set, while -1 or 4 throws.
            if (this.sprites == null || index < 0 || index >= sprites.Count)
            {
                string msg = "ImageSequence({0})=> Target={1},index={2}";
                msg = string.Format(msg,name,target.name,index);
                throw new System.Exception(msg);
            }

            target.sprite = sprites[index];
        }      
    }
    /// <summary>
    /// TextureSequence 2014/10/8
    /// NGUI 表單為 GameObject裡挾帶UITexture Component
    /// Unity 表單為 GameObject: AssetBundle=>C# script
    /// List<Texture>
    /// GameObject裡挾帶Texture
    /// </summary>
    public class TextureSequence : ScriptableObject
    {
        /*材質*/
        public List<Texture> textures;
        /*播放時間*/
        public float playtime;

        virtual public void SetTexture(UITexture target, int index)
        {
            // Same check as SetSprite: null list or an index outside 0..Count-1 throws before the
            // texture is touched.
            if (this.textures == null || index < 0 || index >= textures.Count)
            {
                string msg = "ImageSequence({0})=> Target={1},index={2}";
                msg = string.Format(msg, name, target.name, index);
                throw new System.Exception(msg);
            }

            target.mainTexture = textures[index];
        }
    }


}
