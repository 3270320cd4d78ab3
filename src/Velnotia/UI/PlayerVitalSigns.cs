/*
 * Shows warning indicators for low health, hunger and thirst by listening to the player's vital
 * values and turning one GameObject on or off per value. An indicator changes only when its value
 * changes, not when listening starts in Start.
 */
using UnityEngine;
using UltimateSurvival;
using Velnotia.Core.AppModel;
using UltimateSurvival.GUISystem;


namespace Velnotia.UI
{
	public class PlayerVitalSigns : GUIBehaviour
	{
		#region INTERNAL

		[SerializeField]
		private GameObject _health = null;
		[SerializeField]
		private GameObject _hunger = null;
		[SerializeField]
		private GameObject _thirst = null;

        #endregion

        #region BASE

        void Start()
        {
            Player.Health.AddChangeListener( OnChanged_Health);
            Player.Thirst.AddChangeListener( OnChanged_Thirst);
            Player.Hunger.AddChangeListener( OnChanged_Hunger);
        }


        #endregion




        #region LOGIC

        void OnChanged_Hunger()
        {
            // The threshold is a fixed value of 10, not a share of a maximum.
            if( Player.Hunger.Get() < 10f)
            {
                _hunger.SetActive( true);
            }
            else
            {
                _hunger.SetActive( false);
            }
        }


        void OnChanged_Thirst()
        {
            if( Player.Thirst.Get() < 10f)
            {
                _thirst.SetActive( true);
            }
            else
            {
                _thirst.SetActive( false);
            }
        }


        void OnChanged_Health(float delta)
        {
            // Health uses 10% of the configured maximum instead, so with MaxHealth 100 the warning
            // shows below 10; the delta argument is not read.
            if( Player.Health.Current < GameState.PlayerConfig.MaxHealth * 0.1f)
            {
                _health.SetActive( true);
            }
            else
            {
                _health.SetActive( false);
            }
        }

        #endregion
    }
}
