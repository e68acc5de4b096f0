/*
 * Serializable enum with six values tagging a member kind: field, property, get, set or get/set
 * method, or NONE.
 */
using System;

namespace AlleLix.ControlCollection
{
    [Serializable]
    public enum FieldDataType
    {
        Field = 0,
        Property = 1,
        MethodGet = 2,
        MethodSet = 3,
        MethodGetSet = 4,
        NONE = 5
    }
}
