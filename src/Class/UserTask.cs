/*
 * Holds a single integer task ID as a public field.
 */
namespace SoltaRa.Class
{
    class UserTask
    {
        public int taskID;   //任务ID
    }
}
