/*
 * When its GameObject is destroyed, this component deletes the engine through ShogiDXLib, unless
 * isDestruct is unchecked in the Inspector.
 */
using UnityEngine;
using GameExtern;

namespace Game
{
    public class AttachEngine : MonoBehaviour
    {
        // 初期化をここで行う場合は、ここをチェックする
        [SerializeField]
        bool isConstruct = true;
        // 削除をここで行う場合は、ここをチェックする
        [SerializeField]
        bool isDestruct = true;

        void Start()
        {

            if (!isConstruct)
                return;

        }

        void OnDestroy()
        {
            // With isDestruct unchecked, the engine outlives this object.
            if (!isDestruct)
                return;
            ShogiDXLib.DoDeleteEngine();
        }
    }

}
