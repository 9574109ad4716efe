/*
 * List entry component: SetInfo stores a target object, a method name and arguments, and OnClick
 * invokes that method on the target by reflection.
 */
using System.Reflection;
using UnityEngine;
namespace LorvaTor
{
    public class GenericListElement : MonoBehaviour
    {
        #region Constant Fields

        /// <summary>
        /// Lets InvokeMember find the named method whether it is public or non-public, static or
        /// instance.
        /// </summary>
        private const BindingFlags BINDING_FLAGS = BindingFlags.Default | BindingFlags.InvokeMethod |
                                                   BindingFlags.Static | BindingFlags.Public |
                                                   BindingFlags.NonPublic | BindingFlags.Instance;

        #endregion

        #region Fields

        private object m_Instance;

        private string m_Method;

        private object[] m_Params;

        #endregion

        #region Public Methods and Operators

        public void SetInfo(object aInstance, string aMethod, object[] aParams)
        {
            this.m_Instance = aInstance;
            this.m_Method = aMethod;
            this.m_Params = aParams;
        }

        #endregion

        #region Methods

        /// <summary>
        /// SetInfo must run first; with no instance, GetType() throws a NullReferenceException.
        /// </summary>
        public virtual void OnClick()
        {
            this.m_Instance.GetType().InvokeMember(this.m_Method, BINDING_FLAGS, null, this.m_Instance,
                                                   this.m_Params);
        }

        public virtual void SetSelected(bool aSelected)
        {}

        /// <summary>
        /// aIndex must be within the array passed to SetInfo.
        /// </summary>
        public object GetParam(int aIndex)
        {
            return this.m_Params[aIndex];
        }

        #endregion
    }
}
