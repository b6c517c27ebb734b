/*
 * A bag pickup worth Bag3.AddCount. Its texture goes on the Bag3_B mesh, which is either this
 * object itself or its child of that name.
 */
using UnityEngine;

namespace EvdeRia
{
    public class SceneBag3Comp : SceneBagComp
    {
	    public override int IBagCountShouldAdd()
	    {
		    return GameEntry.Config.GetInt("Bag3.AddCount");
	    }
	    
	    protected override Renderer GetBagMesh()
	    {
		    if (transform.childCount <= 0 && gameObject.name.Equals("Bag3_B"))
		    {
			    return transform.GetComponent<Renderer>();
		    }
		    return transform.Find("Bag3_B").GetComponent<Renderer>();
	    }
    }
}
