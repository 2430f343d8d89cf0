/*
 * Drives the legacy Animation components on the rider, the bike, the glider and the death-rocket
 * objects from gameplay events and from a per-call check. Event methods such as Jump, Slide,
 * Stumble, PlayDeathAnim and OpenGlider start a clip at once and record the matching
 * AnimationState. CheckRightAnimationPlaying then compares that recorded state with the
 * PlayerState passed in and with the clips still playing, and starts the follow-up clip once the
 * current one has finished: run, ride, grind loop or glide. Rider and bike clips go through
 * PlayPlayerAnimation, which mirrors each clip onto both objects. While a helicopter state is
 * active, that method ignores every clip except the two chopper clips.
 */
using UnityEngine;

public class PlayerAnimation
{
    /// <summary>
    /// The logical pose the rider is in, kept apart from the clip actually playing so the follow-up
    /// logic can tell what should come next. A new instance starts as RUNNING, the first member
    /// (value 0).
    /// </summary>
    public enum AnimationState
    {
        RUNNING,
        RAMP_RUNNING,
        JUMPING,
        DOUBLE_JUMPING,
        FALLING,
        SLIDING,
        HIT_LARGE,
        HIT_MOVING,
        HIT_JUMP,
        HIT_DUCK,
        STUMBLE_LEFT,
        STUMBLE_RIGHT,
        HELMET_HIT,
        RAMP_JUMP,
        FLYING,
        HELICOPTER,
        HELICOPTER_START,
        RIDE_DEATH_ROCKET,
        GRINDING
    }

    /// <summary>
    /// Clip names that must exist on the rider's and the bike's Animation components, because
    /// PlayPlayerAnimation plays every one of them on both.
    /// </summary>
    public const string RUN = "Ride";
    public const string RUN_START = "Start";
    public const string RAMP_RUN = "MegaRampRide";
    public const string MOVE_LEFT = "MoveLeft";
    public const string MOVE_RIGHT = "MoveRight";
    public const string JUMP1 = "Jump";
    public const string JUMP2 = "Sumersault";
    public const string JUMP3 = "JumpSpin";
    public const string DOUBLE_JUMP = "Jetpack";
    public const string JUMP_DROP = "JumpDrop";
    public const string SLIDE = "DuckSlide";
    public const string HIT_LARGE = "HitLarge";
    public const string HIT_MOVING = "HitMoving";
    public const string HIT_JUMP = "HitJump";
    public const string HIT_DUCK = "HitDuck";
    /// <summary>
    /// STUMBLE_LEFT and STUMBLE_RIGHT hold the same clip name, so both directions play the same
    /// clip and the IsPlaying checks for them behave the same.
    /// </summary>
    public const string STUMBLE_LEFT = "Stumble";
    public const string STUMBLE_RIGHT = "Stumble";
    public const string RAMP_JUMP = "RampTrick1";
    public const string JUMP_LAND = "JumpLand";
    private const string HELMET_HIT = "HelmetHit";
    private const string HIT_BANANA = "Slide";
    private const string SWIM = "Swim";
    public const string CHOPPER_START = "Chopper";
    public const string CHOPPER_FLY = "Chopper_Idle";
    public const string MEGA_RAMP_LAUNCH = "MegaRampLaunch";
    public const string MEGA_RAMP_FLY = "MegaRampFly";
    public const string MEGA_RAMP_DROP = "MegaRampFly2Drop";
    /// <summary>
    /// Shares the RAMP_RUN clip name, so checks against MEGA_RAMP_RIDE also match the ramp-run
    /// clip.
    /// </summary>
    public const string MEGA_RAMP_RIDE = RAMP_RUN;
    /// <summary>
    /// Glider clips, played only on the glider object through PlayGliderAnimation.
    /// </summary>
    public const string GLIDER_OPEN = "Open";
    public const string GLIDER_FLY = "Fly";
    public const string GLIDER_CLOSE = "Close";
    public const string RIDE_DEATH_ROCKET = "DeathRocketRide";
    public const string START_DEATH_ROCKET = "DeathRocketStart";
    public const string END_DEATH_ROCKET = "DeathRocketEnd";
    public const string GRIND_RIGHT_START = "Grind_RightStart";
    public const string GRIND_RIGHT = "Grind_Right";
    public const string GRIND_CENTER_START = "GrindCentreStart";
    public const string GRIND_CENTER = "GrindCentre";
    public const string GRIND_REAR_START = "GrindRearStart";
    public const string GRIND_REAR = "GrindRear";

    /// <summary>
    /// False until PlayRun has played RUN_START once. Every later PlayRun goes straight to the
    /// riding loop.
    /// </summary>
    private bool playedStartRun = false;
    /// <summary>
    /// True once the grind start clip has been launched. The GRINDING case reads it to decide
    /// between playing the start clip again and looping the grind clip. Every non-grinding branch
    /// of CheckRightAnimationPlaying clears it.
    /// </summary>
    private bool startedGrind = false;
    public AnimationState m_playerAnimationState;
    private GameObject m_PlayerObject;
    private GameObject m_PlayerBikeObject;
    private GameObject m_PlayerGliderObject;
    private GameObject m_PlayerDeathRocketObject;

    private ParticleSystem GrindSparks;
    private Transform grindSparkTransform;
    private Transform playerTransform;

    /// <summary>
    /// The grind variant in use. It starts as the rear pair and is picked again at random whenever
    /// the rider is airborne or still jumping during a grind.
    /// </summary>
    private string currentGrind = GRIND_REAR;
    private string currentStartGrind = GRIND_REAR_START;
    /// <summary>
    /// The PlayerState last passed to CheckRightAnimationPlaying. PlayRun, JumpDrop and
    /// PlayPlayerAnimation read this stored copy, so they act on the state from the most recent
    /// check.
    /// </summary>
    private PlayerState currentPlayerState = PlayerState.Running;

    public PlayerAnimation(GameObject m_PlayerObject,
        GameObject m_PlayerBikeObject,
        GameObject m_PlayerGliderObject,
        GameObject m_PlayerDeathRocketObject,
        ParticleSystem GrindSparks)
    {
        playedStartRun = false;
        this.GrindSparks = GrindSparks;
        // Sparks begin stopped. They are started only by the grounded grinding branch of
        // CheckRightAnimationPlaying.
        GrindSparks.Stop();
        // The spark and player transforms are cached once, because the grinding branch moves the
        // sparks to the player on every call.
        grindSparkTransform = GrindSparks.transform;
        this.m_PlayerObject = m_PlayerObject;
        playerTransform = m_PlayerObject.transform;
        this.m_PlayerBikeObject = m_PlayerBikeObject;
        this.m_PlayerGliderObject = m_PlayerGliderObject;
        this.m_PlayerDeathRocketObject = m_PlayerDeathRocketObject;
    }

    /// <summary>
    /// Meant to run repeatedly. On each call it stores the state, then checks whether the clip for
    /// the recorded AnimationState has ended and starts the next one. States without a case in the
    /// active branch are left alone. The glider check at the end runs for every PlayerState.
    /// </summary>
    public void CheckRightAnimationPlaying(bool IsOnGround, PlayerState currentState)
    {
        currentPlayerState = currentState;
        // Ground, ramp, halfpipe and helicopter states share one switch. Stumble, helmet-hit and
        // slide recover to running only once the rider is grounded and the clip has ended.
        if (currentPlayerState == PlayerState.Running || currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp || currentPlayerState == PlayerState.Halfpipe || currentPlayerState == PlayerState.BoostHelicopter || currentPlayerState == PlayerState.BoostHelicopterStart)
        {
            startedGrind = false;
            switch (m_playerAnimationState)
            {
                case AnimationState.FLYING:
                    // MEGA_RAMP_LAUNCH is allowed to finish before the looping fly clip takes
                    // over. The glider waits the same way for GLIDER_OPEN before GLIDER_FLY.
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_LAUNCH) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_FLY))
                    {
                        PlayPlayerAnimation(MEGA_RAMP_FLY);
                    }
                    if (!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_OPEN) && !m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_FLY))
                    {
                        PlayGliderAnimation(GLIDER_FLY);
                    }
                    break;
                // In HELICOPTER_START the start clip is replayed whenever it stops. The switch to
                // the idle chopper loop happens only after ContinueHelicopter sets HELICOPTER.
                case AnimationState.HELICOPTER_START:
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_START))
                    {
                        PlayPlayerAnimation(CHOPPER_START);
                    }
                    break;
                case AnimationState.HELICOPTER:
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_FLY) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_START))
                    {
                        PlayPlayerAnimation(CHOPPER_FLY);
                    }
                    break;
                case AnimationState.STUMBLE_LEFT:
                    if (IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(STUMBLE_LEFT))
                    {
                        PlayRun();
                    }
                    break;
                case AnimationState.STUMBLE_RIGHT:
                    if (IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(STUMBLE_RIGHT))
                    {
                        PlayRun();
                    }
                    break;
                case AnimationState.HELMET_HIT:
                    if (IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(HELMET_HIT))
                    {
                        PlayRun();
                    }
                    break;
                case AnimationState.SLIDING:
                    if (IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE))
                    {
                        PlayRun();
                    }
                    break;
                case AnimationState.RUNNING:
                    // RUNNING counts as settled while any riding, landing or lane-change clip
                    // plays. Only when none of them plays does PlayRun restart the loop, so a lane
                    // change or landing is not cut off.
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(RUN) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(RUN_START) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_LAND) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_RIDE) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_LEFT) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_RIGHT))
                    {
                        PlayRun();
                    }
                    break;
                case AnimationState.FALLING:
                    // A fall ends only on the ground with no ride, lane-change or slide clip
                    // playing. This lets JumpLand's clip or an in-progress slide finish first.
                    if (IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(RUN) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_LEFT) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_RIGHT) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE))
                    {
                        PlayRun();
                    }
                    break;
            }
        }
        else if (currentPlayerState == PlayerState.Flying)
        {
            startedGrind = false;
            switch (m_playerAnimationState)
            {
                case AnimationState.FLYING:
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_LAUNCH) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_FLY))
                    {
                        PlayPlayerAnimation(MEGA_RAMP_FLY);
                    }
                    if (!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_OPEN) && !m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_FLY))
                    {
                        PlayGliderAnimation(GLIDER_FLY);
                    }
                    break;
            }
        }
        else if (currentPlayerState == PlayerState.DeathRocket)
        {
            startedGrind = false;
            switch (m_playerAnimationState)
            {
                case AnimationState.RIDE_DEATH_ROCKET:
                    // The rocket ride loop starts only after the start and end clips have both
                    // stopped. It is played directly on the rider and the rocket, so the bike is
                    // not animated and the helicopter filter in PlayPlayerAnimation does not
                    // apply.
                    if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(RIDE_DEATH_ROCKET) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(START_DEATH_ROCKET) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(END_DEATH_ROCKET))
                    {
                        m_PlayerObject.GetComponent<Animation>().Play(RIDE_DEATH_ROCKET);
                        m_PlayerDeathRocketObject.GetComponent<Animation>().Play(RIDE_DEATH_ROCKET);
                    }
                    break;
            }
        }
        else if (currentPlayerState == PlayerState.Grinding)
        {
            // Sparks follow the player only while grounded on the rail. Leaving the ground stops
            // them, and they start again on the next grounded call.
            if (IsOnGround)
            {
                if (!GrindSparks.isPlaying)
                {
                    GrindSparks.Play();
                }
                grindSparkTransform.position = playerTransform.position;
            }
            else
            {
                if (GrindSparks.isPlaying)
                {
                    GrindSparks.Stop();
                }
            }
            switch (m_playerAnimationState)
            {
                // Falling, running or sliding onto a rail switches to the current grind variant's
                // start clip and marks the grind as started. The next calls then fall through to
                // the GRINDING case.
                case AnimationState.FALLING:
                    {
                        if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(currentStartGrind))
                        {
                            PlayPlayerAnimation(currentStartGrind);
                            m_playerAnimationState = AnimationState.GRINDING;
                            startedGrind = true;
                        }
                        break;
                    }
                case AnimationState.GRINDING:
                    {
                        // Once both the start clip and the loop clip have ended, an already
                        // started grind crossfades into the loop. Otherwise the start clip is
                        // played first, so the start clip always runs before the loop.
                        if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(currentGrind) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(currentStartGrind))
                        {
                            if (startedGrind)
                            {
                                PlayPlayerAnimation(currentGrind, true);
                                m_playerAnimationState = AnimationState.GRINDING;
                            }
                            else
                            {
                                startedGrind = true;
                                PlayPlayerAnimation(currentStartGrind);
                                m_playerAnimationState = AnimationState.GRINDING;
                            }
                        }
                        break;
                    }
                case AnimationState.RUNNING:
                    {
                        if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(currentStartGrind))
                        {
                            PlayPlayerAnimation(currentStartGrind);
                            m_playerAnimationState = AnimationState.GRINDING;
                            startedGrind = true;
                        }
                        break;
                    }
                case AnimationState.SLIDING:
                    {
                        if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(currentStartGrind))
                        {
                            PlayPlayerAnimation(currentStartGrind);
                            m_playerAnimationState = AnimationState.GRINDING;
                            startedGrind = true;
                        }
                        break;
                    }
                case AnimationState.JUMPING:
                    {
                        // A jump lands into a grind only when grounded and after every jump clip
                        // and both grind clips have stopped.
                        if (IsOnGround && !m_PlayerObject.GetComponent<Animation>().IsPlaying(currentStartGrind) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(currentGrind) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP1) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP2) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP3) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(DOUBLE_JUMP))
                        {
                            PlayPlayerAnimation(currentStartGrind);
                            m_playerAnimationState = AnimationState.GRINDING;
                            startedGrind = true;
                        }
                        else
                        {
                            // While airborne or still mid-jump, each call clears startedGrind and
                            // picks a new variant. Random.Range with int arguments excludes the
                            // upper bound, so randInt is 0, 1 or 2. For example, 2 selects the
                            // centre pair, and that pair is what the landing grind will use.
                            startedGrind = false;
                            var randInt = Random.Range(0, 3);
                            switch (randInt)
                            {
                                case 0:
                                    {
                                        currentStartGrind = GRIND_RIGHT_START;
                                        currentGrind = GRIND_RIGHT;
                                        break;
                                    }
                                case 1:
                                    {
                                        currentStartGrind = GRIND_REAR_START;
                                        currentGrind = GRIND_REAR;
                                        break;
                                    }
                                case 2:
                                    {
                                        currentStartGrind = GRIND_CENTER_START;
                                        currentGrind = GRIND_CENTER;
                                        break;
                                    }
                                default:
                                    {
                                        currentStartGrind = GRIND_RIGHT_START;
                                        currentGrind = GRIND_RIGHT;
                                        break;
                                    }
                            }
                        }
                        break;
                    }
            }
        }
        // The glider object is hidden as soon as none of its three clips plays. After StopGlide
        // this means the glider disappears once GLIDER_CLOSE ends.
        if (m_PlayerGliderObject.activeInHierarchy)
        {
            if (!m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_OPEN) && !m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_FLY) && !m_PlayerGliderObject.GetComponent<Animation>().IsPlaying(GLIDER_CLOSE))
            {
                m_PlayerGliderObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A repeated swipe in the same direction rewinds the running lane clip on both rider and bike
    /// and crossfades it again, so it restarts rather than continuing. A fresh lane change snaps in
    /// on the ground and crossfades in the air. The recorded AnimationState is not changed.
    /// </summary>
    public void ChangeLane(bool left, bool IsOnGround)
    {
        GameAudioController.PlayDodge();
        if (left)
        {
            if (m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_LEFT))
            {
                m_PlayerObject.GetComponent<Animation>().Rewind(MOVE_LEFT);
                m_PlayerBikeObject.GetComponent<Animation>().Rewind(MOVE_LEFT);
                PlayPlayerAnimation(MOVE_LEFT, true);
            }
            else
            {
                if (IsOnGround)
                {
                    PlayPlayerAnimation(MOVE_LEFT);
                }
                else
                {
                    PlayPlayerAnimation(MOVE_LEFT, true);
                }
            }
        }
        else
        {
            if (m_PlayerObject.GetComponent<Animation>().IsPlaying(MOVE_RIGHT))
            {
                m_PlayerObject.GetComponent<Animation>().Rewind(MOVE_RIGHT);
                m_PlayerBikeObject.GetComponent<Animation>().Rewind(MOVE_RIGHT);
                PlayPlayerAnimation(MOVE_RIGHT, true);
            }
            else
            {
                if (IsOnGround)
                {
                    PlayPlayerAnimation(MOVE_RIGHT);
                }
                else
                {
                    PlayPlayerAnimation(MOVE_RIGHT, true);
                }
            }
        }
    }

    /// <summary>
    /// The double jump always uses the jetpack clip. A single jump picks one of three clips with
    /// equal chance: randInt 0 gives JUMP1, 1 gives JUMP2, 2 gives JUMP3. The chosen clip is
    /// crossfaded and the state becomes JUMPING.
    /// </summary>
    public void Jump(bool doubleJump)
    {
        string anim = JUMP1;
        if (!doubleJump)
        {
            var randInt = Random.Range(0, 3);
            if (randInt == 0)
            {
                anim = JUMP1;
            }
            else if (randInt == 1)
            {
                anim = JUMP2;
            }
            else
            {
                anim = JUMP3;
            }
        }
        else
        {
            anim = DOUBLE_JUMP;
        }
        PlayPlayerAnimation(anim, true);
        m_playerAnimationState = AnimationState.JUMPING;
    }

    public void Slide()
    {
        // The second test is true whenever any clip is playing, so any clip on rider and bike is
        // stopped. The slide clip therefore starts from a clean state instead of blending with a
        // jump or lane change.
        if (m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE) || m_PlayerObject.GetComponent<Animation>().isPlaying)
        {
            m_PlayerObject.GetComponent<Animation>().Stop();
            m_PlayerBikeObject.GetComponent<Animation>().Stop();
        }
        PlayPlayerAnimation(SLIDE, true);
        m_playerAnimationState = AnimationState.SLIDING;
    }

    /// <summary>
    /// Both directions play the same clip. Only the recorded state differs, which
    /// CheckRightAnimationPlaying uses to return to running after landing.
    /// </summary>
    public void Stumble(bool left)
    {
        if (left)
        {
            m_playerAnimationState = AnimationState.STUMBLE_LEFT;
            PlayPlayerAnimation(STUMBLE_LEFT, true);
        }
        else
        {
            m_playerAnimationState = AnimationState.STUMBLE_RIGHT;
            PlayPlayerAnimation(STUMBLE_RIGHT, true);
        }
    }

    public void HelmetHit()
    {
        m_playerAnimationState = AnimationState.HELMET_HIT;
        PlayPlayerAnimation(HELMET_HIT);
    }

    /// <summary>
    /// Jump and slide clips are slowed with the multiplier below 1 and capped at normal speed above
    /// it, while the ride loops stay at 1. For example, 0.5 gives jump speed 0.5 and slide 0.35,
    /// and 1.5 gives jump 1 and slide 0.7.
    /// </summary>
    public void UpdateAnimationSpeeds(float PlayerUpdateTimeMultiplier)
    {
        m_PlayerObject.GetComponent<Animation>()[RUN].speed = 1;
        m_PlayerObject.GetComponent<Animation>()[MEGA_RAMP_RIDE].speed = 1;
        m_PlayerObject.GetComponent<Animation>()[JUMP1].speed = 1 * (PlayerUpdateTimeMultiplier < 1 ? PlayerUpdateTimeMultiplier : 1);
        m_PlayerObject.GetComponent<Animation>()[JUMP2].speed = 1 * (PlayerUpdateTimeMultiplier < 1 ? PlayerUpdateTimeMultiplier : 1);
        m_PlayerObject.GetComponent<Animation>()[JUMP3].speed = 1 * (PlayerUpdateTimeMultiplier < 1 ? PlayerUpdateTimeMultiplier : 1);
        m_PlayerObject.GetComponent<Animation>()[DOUBLE_JUMP].speed = 1 * (PlayerUpdateTimeMultiplier < 1 ? PlayerUpdateTimeMultiplier : 1);
        m_PlayerObject.GetComponent<Animation>()[SLIDE].speed = 0.7f * (PlayerUpdateTimeMultiplier < 1 ? PlayerUpdateTimeMultiplier : 1);
    }

    public void JumpDrop(float m_PlayerJumpVelocity, bool IsDead, float distance)
    {
        // The drop clip is suppressed while the player is dead, while any jump, slide, ramp, drop,
        // helmet or landing clip plays, and during glide, helicopter or rocket states. This keeps
        // a fall from cutting into those clips.
        if (!IsDead && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_DROP) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP1) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP2) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP3) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(DOUBLE_JUMP) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(RAMP_JUMP) && m_playerAnimationState != AnimationState.FLYING && m_playerAnimationState != AnimationState.HELICOPTER && m_playerAnimationState != AnimationState.RIDE_DEATH_ROCKET && !m_PlayerObject.GetComponent<Animation>().IsPlaying(MEGA_RAMP_DROP) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(HELMET_HIT) && !m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_LAND))
        {
            // The distance threshold depends on the terrain. With distance 0.4 the drop clip plays
            // when running or in the halfpipe (0.4 > 0.3) but not on a hill or mega ramp (0.4 ≤
            // 0.5). In both cases the state still becomes FALLING. Any other stored PlayerState
            // leaves the state unchanged.
            if (currentPlayerState == PlayerState.Running || currentPlayerState == PlayerState.Halfpipe)
            {
                if (distance > 0.3f)
                {
                    PlayPlayerAnimation(JUMP_DROP, true);
                }
                m_playerAnimationState = AnimationState.FALLING;
            }
            else if (currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp)
            {
                if (distance > 0.5f)
                {
                    PlayPlayerAnimation(JUMP_DROP, true);
                }
                m_playerAnimationState = AnimationState.FALLING;
            }
        }
    }

    /// <summary>
    /// Returns to riding once the slide clip has ended, except while on the death rocket, whose
    /// clips must not be replaced by the ride loop.
    /// </summary>
    public void CheckSlide()
    {
        if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(SLIDE) && m_playerAnimationState != AnimationState.RIDE_DEATH_ROCKET)
        {
            PlayRun();
        }
    }

    public void PlayDeathAnim(AGObstacleDefinition.AnimationType deathAnim)
    {
        // Each obstacle type maps to a hit clip and a recorded state. Types with no case fall back
        // to the large hit, the same as DEFAULT.
        switch (deathAnim)
        {
            case AGObstacleDefinition.AnimationType.DEFAULT:
                {
                    PlayPlayerAnimation(HIT_LARGE);
                    m_playerAnimationState = AnimationState.HIT_LARGE;
                    break;
                }
            case AGObstacleDefinition.AnimationType.HIT_LARGE:
                {
                    PlayPlayerAnimation(HIT_LARGE);
                    m_playerAnimationState = AnimationState.HIT_LARGE;
                    break;
                }
            case AGObstacleDefinition.AnimationType.HIT_DUCK:
                {
                    PlayPlayerAnimation(HIT_DUCK);
                    m_playerAnimationState = AnimationState.HIT_DUCK;
                    break;
                }
            case AGObstacleDefinition.AnimationType.HIT_JUMP:
                {
                    PlayPlayerAnimation(HIT_JUMP);
                    m_playerAnimationState = AnimationState.HIT_JUMP;
                    break;
                }
            case AGObstacleDefinition.AnimationType.HIT_MOVING:
                {
                    GameAudioController.PlayCarSkid();
                    PlayPlayerAnimation(HIT_MOVING);
                    m_playerAnimationState = AnimationState.HIT_MOVING;
                    break;
                }
            case AGObstacleDefinition.AnimationType.HIT_BANANA:
                {
                    // The banana and swim hits play their own clips but record HIT_MOVING, as no
                    // separate AnimationState exists for them.
                    PlayPlayerAnimation(HIT_BANANA);
                    m_playerAnimationState = AnimationState.HIT_MOVING;
                    break;
                }
            case AGObstacleDefinition.AnimationType.SWIM:
                {
                    AudioManager.Manager.PlaySound(GameAudioController.Instance.WaterSplash);
                    PlayPlayerAnimation(SWIM);
                    m_playerAnimationState = AnimationState.HIT_MOVING;
                    break;
                }
            default:
                {
                    PlayPlayerAnimation(HIT_LARGE);
                    m_playerAnimationState = AnimationState.HIT_LARGE;
                    break;
                }
        }
    }

    public void RampJump()
    {
        PlayPlayerAnimation(RAMP_JUMP);
        m_playerAnimationState = AnimationState.RAMP_JUMP;
    }

    public void JumpLand()
    {
        // The landing clip plays only when a drop clip is in progress, so landings without a
        // visible drop keep their current clip. The state goes straight to RUNNING, and
        // CheckRightAnimationPlaying treats JUMP_LAND as a running clip until it ends.
        if (m_PlayerObject.GetComponent<Animation>().IsPlaying(JUMP_DROP))
        {
            PlayPlayerAnimation(JUMP_LAND);
            m_playerAnimationState = AnimationState.RUNNING;
        }
    }

    /// <summary>
    /// Sets HELICOPTER_START before playing anything. The start clip is not restarted if it is
    /// already playing, so repeated calls do not reset it.
    /// </summary>
    public void StartHelicopter()
    {
        m_playerAnimationState = AnimationState.HELICOPTER_START;
        if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(CHOPPER_START))
        {
            PlayPlayerAnimation(CHOPPER_START);
        }
    }

    /// <summary>
    /// Only changes the recorded state. The next CheckRightAnimationPlaying starts CHOPPER_FLY once
    /// CHOPPER_START has finished.
    /// </summary>
    public void ContinueHelicopter()
    {
        m_playerAnimationState = AnimationState.HELICOPTER;
    }

    /// <summary>
    /// Only records RUNNING. The ride clip is started by a later CheckRightAnimationPlaying, and
    /// only after the stored PlayerState has left the helicopter states, because
    /// PlayPlayerAnimation drops non-chopper clips until then.
    /// </summary>
    public void StopHelicopter()
    {
        m_playerAnimationState = AnimationState.RUNNING;
    }

    /// <summary>
    /// The glider must be activated before its Animation can play GLIDER_OPEN. The rider plays the
    /// launch clip, and the check method later switches both to their fly loops.
    /// </summary>
    public void OpenGlider()
    {
        m_PlayerGliderObject.SetActive(true);
        PlayGliderAnimation(GLIDER_OPEN);
        PlayPlayerAnimation(MEGA_RAMP_LAUNCH);
        m_playerAnimationState = AnimationState.FLYING;
    }

    /// <summary>
    /// Sets FALLING and plays the close and drop clips. The glider object stays active until the
    /// end of CheckRightAnimationPlaying sees no glider clip playing.
    /// </summary>
    public void StopGlide()
    {
        m_playerAnimationState = AnimationState.FALLING;
        PlayGliderAnimation(GLIDER_CLOSE);
        PlayPlayerAnimation(MEGA_RAMP_DROP);
    }

    /// <summary>
    /// The rocket object is shown and both it and the rider play the start clip. The rider clip
    /// goes through PlayPlayerAnimation, so the bike plays it too.
    /// </summary>
    public void StartDeathRocket()
    {
        m_PlayerDeathRocketObject.SetActive(true);
        PlayPlayerAnimation(START_DEATH_ROCKET);
        m_PlayerDeathRocketObject.GetComponent<Animation>().Play(START_DEATH_ROCKET);
        m_playerAnimationState = AnimationState.RIDE_DEATH_ROCKET;
    }

    /// <summary>
    /// Plays the end clip on the rocket and the rider directly. The recorded state stays
    /// RIDE_DEATH_ROCKET and the rocket object stays active, so the ride loop does not restart
    /// while the end clip plays.
    /// </summary>
    public void StopDeathRocket()
    {
        m_PlayerDeathRocketObject.GetComponent<Animation>().Play(END_DEATH_ROCKET);
        m_PlayerObject.GetComponent<Animation>().Play(END_DEATH_ROCKET);
    }

    /// <summary>
    /// Plays RUN_START the first time it is called. On later calls it waits until RUN_START has
    /// ended, then crossfades to the ramp ride loop on hills and mega ramps, or the normal ride
    /// loop elsewhere.
    /// </summary>
    private void PlayRun()
    {
        if (!playedStartRun)
        {
            playedStartRun = true;
            PlayPlayerAnimation(RUN_START, true);
            m_playerAnimationState = AnimationState.RUNNING;
        }
        else
        {
            if (!m_PlayerObject.GetComponent<Animation>().IsPlaying(RUN_START))
            {
                if (currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp)
                {
                    PlayPlayerAnimation(MEGA_RAMP_RIDE, true);
                    m_playerAnimationState = AnimationState.RUNNING;
                }
                else
                {
                    PlayPlayerAnimation(RUN, true);
                    m_playerAnimationState = AnimationState.RUNNING;
                }
            }
        }
    }

    private void PlayPlayerAnimation(string anim, bool crossfade = false)
    {
        // In helicopter states every clip except the two chopper clips is ignored without error.
        // Callers may still change m_playerAnimationState even though no clip played.
        if (currentPlayerState == PlayerState.BoostHelicopter || currentPlayerState == PlayerState.BoostHelicopterStart)
        {
            if (anim != CHOPPER_FLY && anim != CHOPPER_START)
            {
                return;
            }
        }
        // The same clip name is sent to rider and bike so the two stay in step. Play switches at
        // once, while CrossFade blends from whatever each object was playing.
        if (!crossfade)
        {
            m_PlayerObject.GetComponent<Animation>().Play(anim);
            m_PlayerBikeObject.GetComponent<Animation>().Play(anim);
        }
        else
        {
            m_PlayerObject.GetComponent<Animation>().CrossFade(anim);
            m_PlayerBikeObject.GetComponent<Animation>().CrossFade(anim);
        }
    }

    private void PlayGliderAnimation(string anim, bool crossfade = false)
    {
        if (!crossfade)
        {
            m_PlayerGliderObject.GetComponent<Animation>().Play(anim);
        }
        else
        {
            m_PlayerGliderObject.GetComponent<Animation>().CrossFade(anim);
        }
    }
}
