/*
 * Holds a process-wide list of product names and a Hashtable of product paths in static fields;
 * GetProductNames and GetProductPath hand out those same mutable collections, so changes made
 * through them are seen by every caller. GetInstance creates one instance lazily with
 * double-checked locking.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;

namespace VeldeVo.MainModel.StartUI
{
    public class RevitProductList
    {
        private static RevitProductList instance = null;
        private static object _lock = new object();

        public static Hashtable GetProductPath
        {
            get
            {
                return productPath;
            }
        }
        public static List<string> GetProductNames
        {
            get
            {
                return productNames;
            }
        }
        public static RevitProductList GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new RevitProductList();
                    }
                }
            }
            return instance;
        }

        static List<string> productNames = new List<string>();
        static Hashtable productPath = new Hashtable();
    }
}
