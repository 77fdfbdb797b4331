
/*
 * Holds a key action and key code fixed at construction, with constants for the back and menu keys
 * and the down and up actions.
 */
namespace android.view
{
    public class KeyEvent
    {
        public const int KEYCODE_BACK = 4;
        public const int KEYCODE_MENU = 82;
        public const int ACTION_DOWN = 0;
        public const int ACTION_UP = 1;

        private int action_;
        private int keyCode_;
        public KeyEvent(int action, int keyCode)
        {
            this.action_ = action;
            this.keyCode_ = keyCode;
        }
        public int getAction()
        {
            return action_;
        }
        public int getKeyCode()
        {
            return keyCode_;
        }
        /// <summary>
        /// Repeats are never tracked, so callers always get zero.
        /// </summary>
        public int getRepeatCount()
        {
            return 0;
        }
    }
}
