/*
 * Holds one question row with type, weight, question text and key as plain properties, and has no
 * Read method.
 */
namespace HotUpdate.Play
{
    public class QuestionDB
    {
        public int id { get; set; }

        public int typeId { get; set; }

        public int weight { get; set; }

        public string question { get; set; }

        public string key { get; set; }
    }
}
