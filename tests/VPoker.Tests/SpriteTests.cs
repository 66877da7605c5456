// Particles and sprites (EmitParticleScript, OnDisableDestroyParticles, SpriteChange, VariableGameBasedSprite, UseCurrenySprite).
using UnityEngine;

public class SpriteTests
{
	[Fact]
	public void ParticlesEmitForTheirTimeAndClearOnHide()
	{
		Launch.Start();
		EmitParticleScript emitter = EngineHost.Load<EmitParticleScript>();
		ParticleSystem sparks = emitter.GetComponentInChildren<ParticleSystem>();
		// The editor's U key calls doEmission; no key reaches the stand-in, so it is called by name.
		emitter.SendMessage("doEmission");
		EngineHost.Run(0.5f);
		int half = sparks.particleCount;
		// The ranges leave room for frame timing: 10 to 20 particles after 0.5 s of running, then
		// 28 to 33 once 1.5 s have passed in all.
		Assert.InRange(half, 10, 20);
		EngineHost.Run(1f);
		Assert.InRange(sparks.particleCount, 28, 33);

		OnDisableDestroyParticles cleaner = EngineHost.Load<OnDisableDestroyParticles>(c => c.particleSystems = new[] { sparks });
		// Hiding the cleaner's object clears the systems listed in particleSystems, so the count
		// is 0 at once, with no frame stepped.
		cleaner.gameObject.SetActive(false);
		Assert.Equal(0, sparks.particleCount);
	}

	[Fact]
	public void SpriteChangeShowsOnlySpritesOfItsAtlas()
	{
		Launch.Start();
		SpriteChange change = EngineHost.Load<SpriteChange>(s =>
		{
			UIAtlas atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
			atlas.spriteList.Add(new UIAtlas.Sprite { name = "gold" });
			s.sprite.atlas = atlas;
			// The shown name "silver" is not in the atlas, whose list holds only "gold".
			s.sprite.spriteName = "silver";
			s.sprite.transform.localScale = new Vector3(10.4f, 20.6f, 1f);
			s.makePixelPerfect = true;
		});
		// "bronze" is not in the atlas, so SetSprite leaves "silver" in place.
		change.SetSprite("bronze");
		Assert.Equal("silver", change.sprite.spriteName);
		// "gold" is in the atlas, so it is shown; with makePixelPerfect the 10.4 × 20.6 scale
		// rounds to 10 × 21.
		change.SetSprite("gold");
		Assert.Equal("gold", change.sprite.spriteName);
		Assert.Equal(new Vector3(10f, 21f, 1f), change.sprite.transform.localScale);
	}

	[Fact]
	public void StoreSpritesFollowTheEdition()
	{
		foreach (VPokerApp.GameNames game in new[] { VPokerApp.GameNames.VideoPoker, VPokerApp.GameNames.VideoPokerBlue })
		{
			// Sprite names in the blue edition end in "_blue", and those in the plain edition have
			// no suffix.
			string suffix = game == VPokerApp.GameNames.VideoPokerBlue ? "_blue" : "";
			Launch.Start(game);
			VariableGameBasedSprite pack = EngineHost.Load<VariableGameBasedSprite>();
			Assert.Equal("sprite_store_credits_1" + suffix, pack.GetComponentInChildren<UISprite>().spriteName);
			UseCurrenySprite coins = Launch.Open<UseCurrenySprite>();
			Assert.Equal("coins" + suffix, coins.GetComponent<UISprite>().spriteName);
		}
	}
}
