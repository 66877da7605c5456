/*
 * Holds a portrait record and a landscape record of transform and velocity-range values for a
 * particle system, and picks the record that matches the current layout. saveNow captures the
 * object's current local transform into a given record.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
[AddComponentMenu("UISavedLayouts/UI Saved Layout Particle System")]
[ExecuteInEditMode]
public class UISavedLayoutParticle : UISavedLayout {
  [System.Serializable]
  public class UISavedLayoutParticleData
  {
    public bool saveNow;
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale = new Vector3(1f, 1f, 1f);
    public Vector3 velocityOverLifetimeRandomMin;
    public Vector3 velocityOverLifetimeRandomMax;
  }
  
  UISavedLayoutParticleData currentParticles;
  public UISavedLayoutParticleData portraitParticles;
  public UISavedLayoutParticleData landscapeParticles;
  
  public bool resetParticlesOnChange = false;
  
  ParticleSystem particles;
  
  /// <summary>
  /// RequireComponent guarantees a ParticleSystem on this object. It is fetched after the base
  /// class has registered for layout changes.
  /// </summary>
  protected override void Awake() {
    base.Awake();
    particles = GetComponent<ParticleSystem>();
  }
    
  void Update()
  {
  }
  
  protected override void Reposition(UISavedLayoutType layout) { 
    base.Reposition(layout);
    
    if (layout == UISavedLayoutType.Portrait)
    {
      currentParticles = portraitParticles;
    }
    else
    {
      currentParticles = landscapeParticles;
    }
  }
  
  void saveNow(UISavedLayoutParticleData layoutParticle)
  {
    // Only position, rotation and scale are captured; the velocity range fields keep their values.
    layoutParticle.saveNow = false;
    layoutParticle.position = transform.localPosition;
    // Euler angles come back in the 0 to 360 range, so a rotation of -90 is stored as 270.
    layoutParticle.rotation = transform.localRotation.eulerAngles;
    layoutParticle.scale = transform.localScale;
  }
}
