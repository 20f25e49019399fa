// The rules play rests on, through the game's own classes as the host joins them: points and hits
// (chains, HP, each behaviour's special case, the fallback when a behaviour throws), the bomb's
// neighbours, paddle and ball modifier swaps, and the reset when a ball is lost.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayRulesTests
{
	// A behaviour that fails, standing in for any behaviour whose OnHit throws.
	class Broken : Monster.RoomMonsterBehaviour
	{
		public override void OnHit(Monster monster, MonsterBlock behaviour, Collision c, int defeatPoints) { throw new InvalidOperationException("broken"); }
	}

	// Scene 4 for a stage and level with every tutorial already seen (the game's own keys), started.
	static Harness Play(Stage stage, int level)
	{
		Harness h = new Harness();
		Harness.App.StageName = stage;
		Harness.App.Level = level;
		Harness.SeeTutorials(Harness.AllMonsters);
		Application.LoadLevel(4);
		h.Do("wait 0.1", "tapat 240 600");
		Assert.Equal(GameState.Playing, Game.GetCurrentState());
		return h;
	}
	static GameManager Game { get { return GameManager.GetInstance(); } }
	static string Cell(int row, int col) { return "Blocks/HANDLE" + row + "/Monster" + col; }
	static MonsterBlock Block(int row, int col) { return Harness.Find(Cell(row, col)).GetComponent<MonsterBlock>(); }
	// A hit starts the defeat (wobble, then fall) by switching the block's collider off.
	static bool Defeated(int row, int col) { return !Block(row, col).collider.enabled; }
	static int Score { get { return Harness.State.score; } }
	static Ball[] Balls { get { return (Ball[])Object.FindObjectsOfType(typeof(Ball)); } }
	static Ball TheBall { get { return Balls.Single(); } }
	static string PaddleText { get { return Harness.Text("TextCurrentPaddle"); } }
	static Paddle PaddleComponent { get { return Harness.Find("Paddle").GetComponents(typeof(Paddle)).Cast<Paddle>().Single(); } }
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual); }

	// A ball's points are the monster's times the blocks it hit since the paddle, plus 2 for a
	// chain; hits before the monster's standard HP only count toward the chain. BEDROOM 5: blurg
	// (5 points, 1 HP) at 0,4; gristlelies (10 points, 2 HP) at 1,4 and 1,5.
	[Fact]
	public void PointsChainsAndStandardHp()
	{
		Harness h = Play(Stage.BEDROOM, 5);
		h.Do("hit Ball " + Cell(0, 4));
		Assert.Equal(5, Score);
		Assert.Equal("5", Harness.Text("TextCurrentPoints"));
		Assert.True(Defeated(0, 4));
		h.Do("hit Ball " + Cell(0, 4));
		Assert.Equal(5, Score); // a defeated monster takes no more hits while it wobbles

		h.Do("hit Ball " + Cell(1, 4), "wait 1");
		Assert.Equal(5, Score); // first of two hits: no points, no wobble, no fall
		Assert.False(Defeated(1, 4));
		Assert.Equal(Vector3.zero, Block(1, 4).velocity);
		h.Do("hit Ball " + Cell(1, 4));
		Assert.Equal(5 + 10 * 3 + 2, Score); // third block of the chain
		Assert.True(Defeated(1, 4));
		h.Do("wait 0.6");
		Assert.True(Block(1, 4).velocity.z < 0); // falls after the wobble

		h.Do("hit Ball Paddle", "hit Ball " + Cell(1, 5), "hit Ball " + Cell(1, 5));
		Assert.Equal(37 + 10 * 2 + 2, Score); // the paddle restarted the chain
	}

	// Ghoulish turns ghost on its first hit and recovers after 2 s with its count cleared, so only a
	// second hit while ghostly defeats it. ATTIC 18: ghoulish (15 points) at 2,1.
	[Fact]
	public void GhoulishGhostsAndRecovers()
	{
		Harness h = Play(Stage.ATTIC, 18);
		Renderer r = Block(2, 1).renderer;
		h.Do("hit Ball " + Cell(2, 1));
		Assert.Equal(0.25f, r.material.color.a);
		Assert.Equal(0, Score);
		h.Do("wait 2.1");
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), r.material.color);
		Assert.Equal(0, Block(2, 1).GetHits());
		h.Do("hit Ball " + Cell(2, 1));
		Assert.Equal(0.25f, r.material.color.a); // a ghost again, not defeated
		Assert.False(Defeated(2, 1));
		h.Do("wait 1", "hit Ball " + Cell(2, 1));
		Assert.Equal(15 * 3 + 2, Score);
		Assert.True(Defeated(2, 1));
	}

	// Crustychops takes damage only from above (contact normal toward -z, contact beyond its
	// centre); from below or the side it never breaks. LINEN 15: crustychops (15 points, 2 HP) at 1,4.
	[Fact]
	public void CrustychopsOnlyFromAbove()
	{
		Harness h = Play(Stage.LINEN, 15);
		Vector3 at = Block(1, 4).transform.position;
		h.Do(FormattableString.Invariant($"move Ball {at.x} {at.z - 2}"));
		h.Do("hit Ball " + Cell(1, 4), "hit Ball " + Cell(1, 4), "hit Ball " + Cell(1, 4));
		h.Do(FormattableString.Invariant($"move Ball {at.x + 2} {at.z + 0.5}"), "hit Ball " + Cell(1, 4));
		Assert.Equal(0, Score);
		Assert.False(Defeated(1, 4));
		h.Do(FormattableString.Invariant($"move Ball {at.x} {at.z + 2}"), "hit Ball " + Cell(1, 4));
		Assert.Equal(15 * 5 + 2, Score);
		Assert.True(Defeated(1, 4));
	}

	// Stickyicky holds a launched ball (a paddle move does not free it), releases it 2 s later and
	// only then scores its flat points and goes. LINEN 5: stickyicky (10 points) at 0,3.
	[Fact]
	public void StickyickyHoldsTheBallTwoSeconds()
	{
		Harness h = Play(Stage.LINEN, 5);
		h.Do("drag Paddle 0 -14");
		Assert.True(TheBall.HasBeenLaunched);
		h.Do("hit Ball " + Cell(0, 3));
		Ball ball = TheBall;
		Assert.True(ball.IsStuckToMonster);
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		h.Do("drag Paddle 3 -14", "wait 1.5");
		Assert.False(ball.HasBeenLaunched);
		Assert.Equal(0, Score);
		Assert.False(Defeated(0, 3));
		h.Do("wait 0.5");
		Assert.True(ball.HasBeenLaunched);
		Assert.False(ball.IsStuckToMonster);
		Assert.Equal(25f, ball.rigidbody.velocity.magnitude, 3);
		Assert.Equal(10, Score);
		Assert.True(Defeated(0, 3));
	}

	// Jellyjug scores at once, blinks (alpha 0.5/0.7 every 0.3 s) and goes only after 2 s.
	// BEDROOM 12: jellyjug (10 points) at 1,2.
	[Fact]
	public void JellyjugBlinksThenGoes()
	{
		Harness h = Play(Stage.BEDROOM, 12);
		Renderer r = Block(1, 2).renderer;
		h.Do("hit Ball " + Cell(1, 2));
		Assert.Equal(10, Score);
		Assert.Equal(0.5f, r.material.color.a);
		h.Do("wait 0.35");
		Assert.Equal(0.7f, r.material.color.a);
		h.Do("wait 0.3");
		Assert.Equal(0.5f, r.material.color.a);
		h.Do("wait 1.2");
		Assert.False(Defeated(1, 2));
		h.Do("wait 0.3");
		Assert.True(Defeated(1, 2));
		Assert.Equal(10, Score);
	}

	// When a behaviour fails, the block logs it and is defeated the default way: with no behaviour
	// no points, with a throwing one its fireball HP as points. BEDROOM 1: blurgs at 0,4 and 1,2.
	[Fact]
	public void FailingBehaviourFallsBackToDefault()
	{
		Harness h = Play(Stage.BEDROOM, 1);
		Monster blurg = Block(0, 4).GetMonster();
		blurg.beh = null;
		h.Do("hit Ball " + Cell(0, 4));
		Assert.Contains("error: on collision enter: System.NullReferenceException", h.Output);
		Assert.Equal(0, Score);
		Assert.True(Defeated(0, 4));

		blurg.beh = new Broken();
		h.Do("hit Ball " + Cell(1, 2));
		Assert.Contains("error: on collision enter: System.InvalidOperationException: broken", h.Output);
		Assert.Equal(blurg.fireballHP, Score);
		Assert.True(Defeated(1, 2));
	}

	// A bomb ball hits the 8 cells around the block it leaves (flat points, as no ball), cells
	// beyond the grid's top row are skipped, farther cells untouched; then the bomb is spent. The
	// bomb ends a multiball, going to the ball that replaces it; the same bomb again is kept.
	// BEDROOM 18: blurgs at 0,4 0,5 2,4 2,5; gristlely (2 HP) at 1,4.
	[Fact]
	public void BombballHitsNeighbours()
	{
		Harness h = Play(Stage.BEDROOM, 18);
		Game.BallModifier("BallModMultiball");
		Game.BallModifier("BallModBombball");
		Game.BallModifier("BallModBombball");
		h.Do("wait 0.1");
		Assert.Equal("Ball: Bombball", PaddleText);
		h.Do("hit Ball(Clone) " + Cell(0, 5));
		Assert.Equal(1, Block(0, 4).GetHits());
		Assert.True(Defeated(0, 4));
		Assert.Equal(1, Block(1, 4).GetHits());
		Assert.False(Defeated(1, 4));
		Assert.Equal(0, Block(2, 4).GetHits());
		Assert.Equal(0, Block(2, 5).GetHits());
		Assert.Equal(1, Block(0, 5).GetHits());
		Assert.Equal(5 + 5, Score);
		Assert.Equal("Ball: Normal", PaddleText);

		h.Do("wait 0.1", "hit Ball(Clone) " + Cell(2, 4));
		Assert.Null(Harness.Find("Ball(Clone)").GetComponent<Bombball>());
		Assert.Equal(0, Block(2, 5).GetHits());
		Assert.Equal(1, Block(1, 4).GetHits());
		Assert.Equal(10 + 5 * 2 + 2, Score);
	}

	// Paddle power-ups replace the paddle component by class name: the long paddle doubles the
	// width (label unchanged), the next one restores it and sets its label (the bullet paddle then
	// fires pellets), the same one again is kept; a swapped paddle still bounces balls.
	[Fact]
	public void PaddleSwaps()
	{
		Harness h = Play(Stage.BEDROOM, 2);
		Transform paddle = Harness.Find("Paddle").transform;
		Game.PaddleModifier("LongPaddle");
		h.Do("wait 0.1");
		Assert.IsType<LongPaddle>(PaddleComponent);
		Assert.Equal(12f, paddle.localScale.x);
		Assert.Equal("Paddle: Normal", PaddleText);
		h.Do("hit Ball Paddle");
		Assert.True(TheBall.HasBeenLaunched);

		Game.PaddleModifier("BulletPaddle");
		h.Do("wait 0.2");
		Paddle bullet = PaddleComponent;
		Assert.IsType<BulletPaddle>(bullet);
		Assert.Equal(6f, paddle.localScale.x);
		Assert.Equal("Paddle: Bullet", PaddleText);
		Assert.NotNull(Harness.Find("Pellet(Clone)"));
		Game.PaddleModifier("BulletPaddle");
		h.Do("wait 0.1");
		Assert.Same(bullet, PaddleComponent);
	}

	// Ball power-ups: the fireball replaces the ball, keeping its place and velocity; the next
	// modifier ends it, restoring a plain ball that carries on; a multiball bursts into 5 more balls
	// once; losing one of several balls costs no life. BEDROOM 18 as above.
	[Fact]
	public void BallModifierSwaps()
	{
		Harness h = Play(Stage.BEDROOM, 18);
		h.Do("drag Paddle 0 -14");
		Vector3 velocity = TheBall.rigidbody.velocity;
		Vector3 position = TheBall.transform.position;
		Game.BallModifier("BallModFireball");
		h.Do("wait 0.1");
		Ball fire = TheBall;
		Assert.Equal("Fireball(Clone)", fire.name);
		Near(position, fire.transform.position);
		Near(velocity, fire.rigidbody.velocity);
		Assert.Equal("Ball: Fireball", PaddleText);

		Game.BallModifier("BallModMultiball");
		h.Do("wait 0.1");
		Ball plain = TheBall;
		Assert.Equal("Ball(Clone)", plain.name);
		Assert.Null(plain.GetComponent<Fireball>());
		Assert.NotNull(plain.GetComponent<Multiball>());
		Near(position, plain.transform.position);
		Near(velocity, plain.rigidbody.velocity);
		Assert.Equal("Ball: Multiball", PaddleText);

		EngineHost.Collide(plain.gameObject, Harness.Find(Cell(0, 4)));
		Assert.Equal(6, Balls.Length);
		Assert.True(Balls.All(b => b.HasBeenLaunched));
		Assert.Equal("Ball: Normal", PaddleText);
		EngineHost.Collide(plain.gameObject, Harness.Find(Cell(0, 5)));
		Assert.Equal(6, Balls.Length);

		plain.transform.position = new Vector3(0, 0, -100);
		h.Do("wait 0.2");
		Assert.Equal(5, Balls.Length);
		Assert.Equal(3, Harness.State.life);
		Assert.Equal(GameState.Playing, Game.GetCurrentState());
	}

	// A lost ball puts play in Respawning: the paddle back to a plain one at normal width, the
	// label back to normal, falling power-ups cleared; 1 s later a plain ball appears, and moving
	// the paddle launches it and resumes play.
	[Fact]
	public void RespawnResetsModifiers()
	{
		Harness h = Play(Stage.BEDROOM, 2);
		Game.PaddleModifier("LongPaddle");
		Game.BallModifier("BallModFireball");
		Object.Instantiate(Resources.Load("TestPowerup"), new Vector3(0, 0, 20), Quaternion.identity); // as a block drops it
		h.Do("drag Paddle 3 -14", "wait 0.1");
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(TestPowerup)));
		h.Do("move Fireball(Clone) 0 -100", "wait 0.2");
		Assert.Equal(GameState.Respawning, Game.GetCurrentState());
		Assert.IsType<Paddle>(PaddleComponent);
		Assert.Equal(6f, Harness.Find("Paddle").transform.localScale.x);
		Assert.Equal("Ball: Normal", PaddleText);
		Assert.Empty(Object.FindObjectsOfType(typeof(TestPowerup)));
		Assert.Empty(Balls);

		h.Do("wait 1");
		Assert.Null(TheBall.GetComponent<BallModifier>());
		h.Do("drag Paddle 1 -14");
		Assert.True(TheBall.HasBeenLaunched);
		Assert.Equal(GameState.Playing, Game.GetCurrentState());
	}
}
