/*
 * A garden plot that shows one of three growth states, bed, sprout or tree, and starts as a bed at
 * Init.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class GardenTree : BaseMapObject
    {

        public State state;
        public int treeNum;
        public GameObject bed;

        #region BaseMapObject


        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            SetState(State.bed);
        }

        #endregion

        public void SetState(State newState)
        {
            state = newState;
            // The bed object is hidden in the bed state and shown for sprout and tree.
            bed.gameObject.SetActive(state != State.bed);

            if (state == State.bed)
            {
                spriteObject.SetSprite(objectsAtlas, "garden_bed_1");
            }
            else if (state == State.sprout)
            {
                spriteObject.SetSprite(objectsAtlas, "garden_sprout");
            }
            else if (state == State.tree)
            {
                // treeNum picks the tree sprite, so 2 selects "garden_tress_2".
                spriteObject.SetSprite(objectsAtlas, "garden_tress_" + treeNum);
            }
			
			// Called after every state change, including the bed state that Init sets.
			spriteObject.ForceCreateCollider();
        }

        public enum State
        {
            bed,
            sprout,
            tree
        }
    }

}
