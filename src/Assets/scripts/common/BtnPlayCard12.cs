/*
 * Raises OnButton_Click when this object's collider is pressed with the left mouse button, unless
 * the shared LockUserInput flag is set.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.scripts.Common
{
    public class BtnPlayCard12 : MonoBehaviour
    {
        public UnityEvent OnButton_Click;
        void OnMouseDown()
        {
            if (Static.Static_RuntimeVariable.LockUserInput)
                return;

            if (Input.GetMouseButtonDown(0))
            {
                OnButton_Click.Invoke();
            }
        }
    }

}
