/*
 * Tracks whether the application has focus through one persistent instance, and can pause all
 * audio while it is unfocused. Other code reads the static focused flag, which reports true when
 * no instance exists.
 */
using UnityEngine;

public class FocusHandler : MonoBehaviour {
        private static FocusHandler instance;

        public bool muteAudioListener = true;

        public static bool focused{
                get {
                        if(!instance) return true;
                        return instance._focused;
                }
        }
            
        private bool _focused = true;
        
        private void Awake() {
                if (instance == null) {
                        instance = this;
                        // The object is moved to the root because DontDestroyOnLoad only keeps
                        // root objects alive.
                        transform.parent = null;
                        DontDestroyOnLoad(gameObject);
                }
                else if (instance != this)
                        Destroy(gameObject);
        }
        
        private void OnApplicationFocus(bool focus) {
                _focused = focus;

                if(muteAudioListener)
                        AudioListener.pause = !_focused;
        }
}
