/*
 * Unity component lookups that throw an Exception naming the wanted type and the searched
 * component, instead of returning null when nothing is found.
 */
using Core;
using TelriFen.Server;
using UnityEngine;
using System;

namespace TelriFen.Client
{
    public static class GameExtensionsX
    {
        public static T GetComponentRequired<T>(this Component component) where T : Component
        {
            T val = component.GetComponent<T>();
            if (val == null)
            {
                throw new Exception(string.Format("Required component not found: {0} not in {1}", typeof(T).ToString(), component.ToString()));
            }

            return val;
        }

        public static T GetComponentInChildrenRequired<T>(this Component component) where T : Component
        {
            T val = component.GetComponentInChildren<T>();
            if (val == null)
            {
                throw new Exception(string.Format("Required component not found: {0} not in {1}", typeof(T).ToString(), component.ToString()));
            }

            return val;
        }

        /// <summary>
        /// Returns the first child component of type T whose GameObject name matches exactly.
        /// Inactive children are searched only when includeInActive is true. If several components
        /// share the name, the first one found is returned.
        /// </summary>
        public static T GetComponentInChildrenRequired<T>(this Component component, string name, bool includeInActive=false) where T : Component
        {
            foreach (T val in component.GetComponentsInChildren<T>(includeInActive))
            {
                if (val.name == name)
                    return val;
            }

            throw new Exception(string.Format("Required component not found: {0} not in {1}", typeof(T).ToString(), component.ToString()));
        }
    }
}
