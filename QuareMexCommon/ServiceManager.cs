/*
 * A lazily created, process-wide registry of objects keyed by their exact runtime type, with every
 * access taken under one static lock. AddService replaces any earlier object of the same type.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace QuareMex
{
    public class ServiceManager
    {
        static object lockobj = new object();
        static ServiceManager mng;
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>
        /// I servizi del gioco, uno per tipo.
        /// </summary>
        public static ServiceManager Mng
        {
            get
            {
                lock (lockobj)
                {
                    if (mng == null)
                        mng = new ServiceManager();
                    return mng;
                }
            }
        }

        public void AddService(object service)
        {
            lock (lockobj)
                services[service.GetType()] = service;
        }

        public T GetService<T>()
        {
            object service;
            lock (lockobj)
                services.TryGetValue(typeof(T), out service);
            // A miss returns null for reference types; for a value-type T the cast of null throws
            // NullReferenceException. A base-type or interface key does not match a derived
            // object.
            return (T)service;
        }

        public void RemoveService<T>()
        {
            lock (lockobj)
                services.Remove(typeof(T));
        }
    }
}
