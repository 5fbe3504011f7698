/*
 * An action that, when activated, asks its assigned tutorial to show itself, or sends HideBasic
 * when none is assigned. Its serialization writes the inherited BaseAction fields (conditions,
 * logic, delays, flags) and then the tutorial reference. Unity_Deserialize reads them back in the
 * same order, so the two methods must change together.
 */
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.TutorialInfoMessages;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.Tentacles2Touch
{
    /// <summary>
    /// Hides and shows tutorials.
    /// </summary>
    public class ToggleTutorialMessageAction : BaseAction, IUnitySerializable
    {
        #region Members

        /// <summary>
        /// Tutorial to show on activation; leaving it null makes this action hide the basic
        /// tutorial instead.
        /// </summary>
        [SerializeField]
        protected TutorialInfo info;

        #endregion

        #region Class Methods

        // --------------------------------------------------	
        // BASE ACTION IMPLEMENTATION
        // --------------------------------------------------
        /// <summary>
        /// <see cref="BaseAction.DoOnActivate"/>
        /// </summary>
        protected override void DoOnActivate()
        {
            if (info != null)
            {
                info.Show();
            }
            else
            {
                // With no tutorial assigned, activation hides the basic message rather than
                // showing anything.
                MessageSystem.Send(new HideBasic());
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// <see cref="IUnitySerializable.Unity_Serialize"/> 
        /// </summary>
        public override void Unity_Serialize()
        {
            // A null list is written as a count of 0, so it reads back as an empty list rather
            // than null.
            if (conditions == null)
            {
                SerializedStateWriter.Instance.WriteInt32(0);
            }
            else
            {
                SerializedStateWriter.Instance.WriteInt32(conditions.Count);
                for (int i = 0; i < conditions.Count; i++)
                {
                    SerializedStateWriter.Instance.WriteUnityEngineObject(conditions[i]);
                }
            }
            // The enum is stored as its int value, and Unity_Deserialize casts it back to
            // ActivatorBool.
            SerializedStateWriter.Instance.WriteInt32((int)logic);
            SerializedStateWriter.Instance.WriteSingle(activationDelay);
            SerializedStateWriter.Instance.WriteSingle(reactivationTime);
            SerializedStateWriter.Instance.WriteBoolean(addAllConditions);
            // Each Align here matches an Align at the same position in Unity_Deserialize, so the
            // reads stay in step with the writes.
            SerializedStateWriter.Instance.Align();
            SerializedStateWriter.Instance.WriteBoolean(resetOnRespawn);
            SerializedStateWriter.Instance.Align();
            SerializedStateWriter.Instance.WriteUnityEngineObject(info);
        }

        /// <summary>
        /// <see cref="IUnitySerializable.Unity_Deserialize"/> 
        /// </summary>
        public override void Unity_Deserialize()
        {
            int conditionsCount = SerializedStateReader.Instance.ReadInt32();
            // The list is pre-sized from the stored count, and a count of 0 gives an empty list.
            conditions = new System.Collections.Generic.List<BaseCondition>(conditionsCount);
            for (int i = 0; i < conditionsCount; i++)
            {
                conditions.Add(SerializedStateReader.Instance.ReadUnityEngineObject() as BaseCondition);
            }
            logic = (ActivatorBool)SerializedStateReader.Instance.ReadInt32();
            activationDelay = SerializedStateReader.Instance.ReadSingle();
            reactivationTime = SerializedStateReader.Instance.ReadSingle();
            addAllConditions = SerializedStateReader.Instance.ReadBoolean();
            SerializedStateReader.Instance.Align();
            resetOnRespawn = SerializedStateReader.Instance.ReadBoolean();
            SerializedStateReader.Instance.Align();
            info = SerializedStateReader.Instance.ReadUnityEngineObject() as TutorialInfo;
        }

        /// <summary>
        /// <see cref="IUnitySerializable.Unity_RemapPPtrs"/> 
        /// </summary>
        public override void Unity_RemapPPtrs()
        {
            if (conditions != null)
            {
                for (int i = 0; i < conditions.Count; i++)
                {
                    // Every entry is replaced by what the remapper returns, and the as cast leaves
                    // null wherever that result is not a BaseCondition.
                    conditions[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(conditions[i]) as BaseCondition;
                }
            }
            if (info != null)
            {
                info = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(info) as TutorialInfo;
            }
        }

        #endregion
    }
}
