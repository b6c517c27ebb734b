/*
 * Game event carrying an ad's type, action and result, stamped with the active ad helper's Alias
 * and an optional scene name.
 */
using UnityEngine;

namespace EvdeRia
{
    public class MLADEvent : GameFramework.Event.GameEventArgs
    {
        /// <summary>
        /// Taken from the type's hash, so every instance shares one id for subscribers to match.
        /// </summary>
        public static readonly int EventId = typeof(MLADEvent).GetHashCode();

        public MLADType MLADType;
        public MLADAction MLADAction;
        public ADResult ADResult;
        public string SDKPlatform = "";
        public string ADScene = "";

        public MLADEvent(MLADType mLADType,MLADAction mLADAction,ADResult aDResult,string adScene = "")
        {
            MLADType = mLADType;
            MLADAction = mLADAction;
            ADResult = aDResult;
            // Requires GameEntry.AD, which GameEntry sets in Start; earlier construction hits a
            // null reference.
            SDKPlatform = GameEntry.AD.Helper.Alias;
            ADScene = adScene;
        }

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        /// <summary>
        /// Resets every field, enums to Undefined, so a reused instance carries nothing over.
        /// </summary>
        public override void Clear()
        {
            MLADType = MLADType.Undefined;
            MLADAction = MLADAction.Undefined;
            ADResult = null;
            SDKPlatform = "";
            ADScene = "";
        }
    }
}
