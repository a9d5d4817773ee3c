/*
 * Declares an empty reader class with no state or behavior.
 */
namespace TopDownTrainer.SequenceReader
{
    public class MsgfPlusSequenceReader
    {
    }
}
