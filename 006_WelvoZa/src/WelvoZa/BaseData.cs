/*
 * Empty serializable root type that Exposable derives from.
 */
using System;

namespace WelvoZa
{
    [Serializable]
    public class BaseData
    {

    }
}
