using System;
using System.Collections.Generic;
using UnityEngine;

namespace Levels.GameModes
{
    /// <summary>
    /// The taps that play a level through: the moments of the level's clock at which the hero must turn.
    /// </summary>
    public class AutoPlayController : MonoBehaviour
    {
        [Serializable]
        public class TriggerMoment
        {
            public float time;
        }

        public List<TriggerMoment> TriggerMoments = new List<TriggerMoment>();
    }
}
