/*
 * Holds the LAN server connection settings and whether state files are saved.
 */
using Obvorix.Data.Enums;
using System;
using System.Collections.Generic;

namespace Obvorix.Data
{
    public class LANConfig
    {
        LanType _lanType;
        public Int32 LANServerPort { get; set; }
        public String LANServerAddress { get; set; }
        /// <summary>
        /// Assigning null stores the enum's default value, so the getter never returns null.
        /// </summary>
        public LanType? LANType 
        {
            get
            {
                return _lanType;
            }
            set
            {
                _lanType = value.GetValueOrDefault();
            }
        }
        public bool SaveStateFiles { get; set; }
        public String ClientUrl { get; set; }
    }
}
