/*
 * On trigger entry, a collider's CEnemyNpc component is told to look toward this object's current
 * position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using SolvoTix;

namespace CraftingDead {
    public class CPlayerCollisionController : CMonoBehaviour { 

        #region Properties

        #endregion

        #region Public Methods

        #endregion

        #region Unity

        #endregion

        #region Private Methods

        #endregion

        private void OnTriggerEnter(Collider pCollider) {
            CEnemyNpc enemy = pCollider.GetComponent<CEnemyNpc>();
            // Unity's bool conversion is false when no CEnemyNpc is attached, so other colliders
            // are skipped.
            if (enemy) {
                enemy.SetLookingDirection(transform.position);
            }
        }
    }
}
