/*
 * Serializable role record class that adds nothing to its base record type.
 */
using System;

using BaseClasses;
using BaseClasses.Data;

namespace velnelio.Business
{
    [Serializable]
    public class RolesRecord : BaseRolesRecord
    {
        public RolesRecord()
        {
        }
    }
  
}
