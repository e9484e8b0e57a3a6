/*
 * Declares a public class whose only member is an empty private nested class.
 */
using System.Runtime.CompilerServices;

public class NetDataSet
{
    private class RibEndNodesDataTable
    {
    }
}
