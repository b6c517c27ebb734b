/*
 * Marks a choice object that asks the player to switch to MyPlayerFState.Choice1.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

namespace EvdeRia
{
    public class SceneChoiceForceToCenter : MonoBehaviour, IChangeState<MyPlayerFState>
    {
        public MyPlayerFState IStateToChange()
        {
            return MyPlayerFState.Choice1;
        }
    }
}
