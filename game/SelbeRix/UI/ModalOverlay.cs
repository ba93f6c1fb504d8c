/*
 * Base for modal backdrops. It holds the ViewManager given through SetViewManager and declares
 * Enter, Exit and ExitNow, which do nothing here.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

namespace SelbeRix.UI
{
    public abstract class ModalOverlay : UIBehaviour
    {
        protected ViewManager viewManager;
        public void SetViewManager(ViewManager viewMgr)
        {
            viewManager = viewMgr;
        }

        public virtual void Enter(Action<ModalOverlay> callback = null)
        {
        }

        public virtual void Exit(Action<ModalOverlay> callback = null)
        {
        }

        public virtual void ExitNow()
        {
        }
    }
}
