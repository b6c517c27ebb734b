/*
 * Fixed bundle of up to three optional ADResultCallback delegates for show, close and click, set
 * only at construction and exposed through read-only properties. Any of them may be null, so
 * callers check each one before invoking it.
 */
namespace EvdeRia
{
    /// <summary>
    /// 广告回调
    /// </summary>
    public class ADResultCallbacks
    {
        private ADResultCallback onShowCallback;
        private ADResultCallback onCloseCallback;
        private ADResultCallback onClickCallback;
        public ADResultCallback OnShowCallback
        {
            get
            {
                return onShowCallback;
            }
        }
        public ADResultCallback OnCloseCallback
        {
            get
            {
                return onCloseCallback;
            }
        }
        public ADResultCallback OnClickCallback
        {
            get
            {
                return onClickCallback;
            }
        }

        public ADResultCallbacks(ADResultCallback onShowCallback, ADResultCallback onCloseCallback, ADResultCallback onClickCallback)
        {
            this.onShowCallback = onShowCallback;
            this.onCloseCallback = onCloseCallback;
            this.onClickCallback = onClickCallback;
        }

        /// <summary>
        /// Leaves the show callback null, so only close and click can fire.
        /// </summary>
        public ADResultCallbacks(ADResultCallback onCloseCallback, ADResultCallback onClickCallback) : this(null, onCloseCallback, onClickCallback)
        {

        }

        /// <summary>
        /// Sets only the close callback, which is the single callback DBTADHelper invokes when a
        /// rewarded video finishes.
        /// </summary>
        public ADResultCallbacks(ADResultCallback onCloseCallback) : this(null, onCloseCallback, null)
        {

        }
    }
}
