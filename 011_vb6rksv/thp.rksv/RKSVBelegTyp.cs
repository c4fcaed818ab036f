/*
 * Kinds of receipt: a cash sale, or a cancellation booked negative.
 */
namespace thp.rksv
{
    public enum RKSVBelegTyp
    {
        BarBeleg,
        StornoBeleg,
    }
}
