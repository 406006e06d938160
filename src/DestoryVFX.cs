/*
 * Destroys a particle effect's object once the system finishes, by switching its stop action to a
 * callback in Start.
 */
using UnityEngine;

public class DestoryVFX : MonoBehaviour
{
    private ParticleSystem particleSystem;

    private void Start()
    {
        particleSystem = GetComponent<ParticleSystem>();
        var main = particleSystem.main;
        main.stopAction = ParticleSystemStopAction.Callback;//当粒子系统完全结束时触发回调
    }

    private void OnParticleSystemStopped()
    {
        // 粒子系统结束时自动删除
        Destroy(gameObject);
    }
}
