// Stand-in for UIParticle (Coffee.UIExtensions): shows the particle systems under it as a UI graphic. Particles are plain
// here: Play and Stop play and stop the particle systems under it.
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    public class UIParticle : MaskableGraphic
    {
        public void Play()
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>())
                ps.Play(false);
        }

        public void Stop()
        {
            foreach (var ps in GetComponentsInChildren<ParticleSystem>())
                ps.Stop(false);
        }
    }
}
