/*
 * A SceneTrashComp variant that takes its bag count from Trash2.SubCount.
 */
namespace EvdeRia
{
    public class SceneTrash2Comp : SceneTrashComp
    {
        public override int IBagCountShouldAdd()
        {
            return GameEntry.Config.GetInt("Trash2.SubCount");
        }
    }
}
