/*
 * Enumerates four graph kinds, numbered zero through three in declaration order.
 */
namespace SELRIRA.DataManagerNet
{
    public enum GraphTypeNet
    {
        BER_GRAPH,
        FEC_GRAPH,
        SER_GRAPH,
        JTOL_GRAPH
    }
}
