/*
 * Holds the game's shared, read-only assets in static fields and loads them all at startup through
 * the XNA ContentManager. Initialize calls InitializeGraphics, then InitializeSound, then
 * InitializeGameContent, and each one fills its own group of fields. Until Initialize has run,
 * every field here is null, so other classes must not read them earlier. Where two fields load the
 * same asset name, ContentManager returns its cached instance, so both fields share one object.
 * Save writes the SavedData object created in InitializeGameContent back to
 * Constants.SAVE_FILE_PATH.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace MindBender
{
    //the Data class contains all the data that is
    //constant and referenced by multiple classes / instances
    //of a class.
    //ALL EFFECTS ARE TO BE LOADED HERE!!!
    public class Data
    {
        /// <summary>
        /// One factory shared by every caller, created fresh at the start of InitializeGraphics and
        /// null before then.
        /// </summary>
        public static ParticleFactory particle_factory;

        /// <summary>
        /// Screen textures, assigned in InitializeGraphics. Like every static reference in this
        /// class, they are null until that method runs.
        /// </summary>
        public static Texture2D background_texture;
        public static Texture2D status_panel_texture;
        /// <summary>
        /// The cursor and default enemy textures load the same "ExplosionParticle" asset as
        /// explosion_textures. ContentManager caches by asset name, so all three fields hold one
        /// Texture2D instance.
        /// </summary>
        public static Texture2D cursor_texture;
        public static Texture2D default_Enemy_texture;

        /// <summary>
        /// Loaded from "Images\ExplosionParticle", the same cached instance that cursor_texture and
        /// default_Enemy_texture hold.
        /// </summary>
        public static Texture2D explosion_textures;

        /// <summary>
        /// Block and crate textures. blank_textures loads the asset named "Blank".
        /// </summary>
        public static Texture2D metal_block_texture;
        public static Texture2D wood_block_texture;
        public static Texture2D blank_textures;
        public static Texture2D wood_crate_texture;
        public static Texture2D metal_crate_texture;

        /// <summary>
        /// Textures for the button states, the gate and the two pickups, each loaded from an asset
        /// of matching name under Images.
        /// </summary>
        public static Texture2D button_unpressed_texture;
        public static Texture2D button_pressed_texture;
        public static Texture2D gate_texture;
        public static Texture2D health_pack_texture;
        public static Texture2D poison_pack_texture;

        /// <summary>
        /// Loaded from "Images\StatusBar". status_meter_background further down is a separate
        /// asset.
        /// </summary>
        public static Texture2D status_bar_texture;

        /// <summary>
        /// Loaded from "Images\LevelGrid".
        /// </summary>
        public static Texture2D level_grid_texture;

        /// <summary>
        /// Textures for the cannon, its ball, the vortex, the energy ball, the laser and its beam,
        /// and the explosive barrel, all from the Images folder root.
        /// </summary>
        public static Texture2D cannon_texture;
        public static Texture2D cannon_ball_texture;
        public static Texture2D vortex_texture;
        public static Texture2D energy_ball_texture;
        public static Texture2D laser_texture;
        public static Texture2D laser_beam_texture;
        public static Texture2D explosive_barrel_texture;
        public static Texture2D smoke_texture;
        public static Texture2D fire_texture;
        /// <summary>
        /// Array of ten frames. Slot i holds asset "LightningAltAlt" followed by i + 1, so slot 0
        /// is LightningAltAlt1 and slot 9 is LightningAltAlt10.
        /// </summary>
        public static Texture2D[] lightning_texture;
        /// <summary>
        /// Filled from the "Images\Particles\Explosion" asset, not from an asset named after the
        /// field.
        /// </summary>
        public static Texture2D psychic_gradient;
        public static Texture2D wood_splinter_texture;
        /// <summary>
        /// Status meter background and the filled circle. fill_circle comes from the Particles
        /// folder.
        /// </summary>
        public static Texture2D status_meter_background;
        public static Texture2D fill_circle;

        /// <summary>
        /// Loaded from "Images\LightningBall", an asset apart from the ten lightning_texture
        /// frames.
        /// </summary>
        public static Texture2D lightning_ball;
        public static Texture2D next_arrow;
        /// <summary>
        /// Loaded from the "elly_test" asset. The loading code marks it as used only on the title
        /// screen.
        /// </summary>
        public static Texture2D E114_title;
        public static Texture2D sweat_drop_texture;

        /// <summary>
        /// Alert and search textures, loaded next to each other from "Images\Alert" and
        /// "Images\Search".
        /// </summary>
        public static Texture2D alert_texture;
        public static Texture2D search_texture;

        /// <summary>
        /// Dialogue box backgrounds, one field per speaker, loaded from "E114dialoguebox" and
        /// "L15Adialoguebox".
        /// </summary>
        public static Texture2D dialog_box_E114;
        public static Texture2D dialog_box_L15A;

        //debugging textures
        public static Texture2D seen_texture;
        /// <summary>
        /// These three and seen_texture all come from the "Images\Debug" folder.
        /// </summary>
        public static Texture2D visited_texture;
        public static Texture2D target_texture;
        public static Texture2D has_object_texture;

        //effect instructions
        public static ParticleInstructions black_white_fade_instructions;
        /// <summary>
        /// Each instruction set is a custom type read by ContentManager.Load, so its compiled asset
        /// needs a matching content reader at runtime, or the load throws.
        /// </summary>
        public static ParticleInstructions fire_fade_instructions;
        public static ParticleInstructions psychic_gradient_instructions;
        public static ParticleInstructions psychic_gradient_shockwave_instructions;
        public static ParticleInstructions psychic_gradient_ball_generation_instructions;
        public static ParticleInstructions wood_splinter_instructions;
        public static ParticleInstructions energy_flame_instructions;
        public static ParticleInstructions laser_flare_instructions;
        public static ParticleInstructions blood_splatter_instructions;
        public static ParticleInstructions flame_thrower_smoke_instructions;
        public static ParticleInstructions sweat_particle_instructions;
        public static ParticleInstructions enemy_vortex_particle_instructions;
        /// <summary>
        /// Last of the particle instruction sets. All of them load from the "Particle Instructions"
        /// folder.
        /// </summary>
        public static ParticleInstructions chaos_flame_smoke_instructions;
        

        //define fonts here, use them in other classes
        public static SpriteFont font_text;
        
        //contains all of body instructions for various objects
        public static BodyInstructions wood_crate_body_instructions;
        /// <summary>
        /// Body instructions come through the content pipeline the same way as the particle
        /// instructions, from the "Body Instructions" folder.
        /// </summary>
        public static BodyInstructions metal_crate_body_instructions;
        public static BodyInstructions cursor_body_instructions;
        public static BodyInstructions default_Enemy_body_instructions;
        /// <summary>
        /// metal_block_body_instructions and wood_block_body_instructions both load
        /// "DefaultBlockBodyInstructions". They refer to one cached object, so a change made
        /// through one field shows through the other.
        /// </summary>
        public static BodyInstructions metal_block_body_instructions;
        public static BodyInstructions wood_block_body_instructions;
        public static BodyInstructions ball_body_instructions;
        public static BodyInstructions vertical_block_body_instructions;
        public static BodyInstructions horizontal_block_body_instructions;
        public static BodyInstructions item_body_instructions;
        public static BodyInstructions cannon_body_instructions;
        public static BodyInstructions cannon_ball_body_instructions;
        public static BodyInstructions vortex_body_instructions;
        public static BodyInstructions explosive_barrel_body_instructions;
        /// <summary>
        /// Four boss body definitions, loaded from FirstBoss, SecondBoss, ThirdBoss and FinalBoss.
        /// </summary>
        public static BodyInstructions first_boss_body_instructions;
        public static BodyInstructions second_boss_body_instructions;
        public static BodyInstructions third_boss_body_instructions;
        public static BodyInstructions final_boss_body_instructions;

        
        //////////////TEST TEXTURES/////////////////////////////
        public static Texture2D E114_normal_0_texure;
        /// <summary>
        /// Ten E114 frames, numbered 0 through 9, each loaded from "E114NormalNAlt" for its own N.
        /// </summary>
        public static Texture2D E114_normal_1_texure;
        public static Texture2D E114_normal_2_texure;
        public static Texture2D E114_normal_3_texure;
        public static Texture2D E114_normal_4_texure;
        public static Texture2D E114_normal_5_texure;
        public static Texture2D E114_normal_6_texure;
        public static Texture2D E114_normal_7_texure;
        public static Texture2D E114_normal_8_texure;
        public static Texture2D E114_normal_9_texure;

        /// <summary>
        /// Five enemy frames, numbered 0 through 4, from "Images\Enemy\EnemyNormalN".
        /// </summary>
        public static Texture2D Enemy_normal_0_texure;
        public static Texture2D Enemy_normal_1_texure;
        public static Texture2D Enemy_normal_2_texure;
        public static Texture2D Enemy_normal_3_texure;
        public static Texture2D Enemy_normal_4_texure;

        /// <summary>
        /// Five frames, numbered 0 through 4, loaded from the "Final Boss Form 2" folder.
        /// </summary>
        public static Texture2D final_boss_form_2_0;
        public static Texture2D final_boss_form_2_1;
        public static Texture2D final_boss_form_2_2;
        public static Texture2D final_boss_form_2_3;
        public static Texture2D final_boss_form_2_4;

        /// <summary>
        /// Eight frames, numbered 0 through 7, from "Images\Enemy\ScientistN".
        /// </summary>
        public static Texture2D Scientist_0_texure;
        public static Texture2D Scientist_1_texure;
        public static Texture2D Scientist_2_texure;
        public static Texture2D Scientist_3_texure;
        public static Texture2D Scientist_4_texure;
        public static Texture2D Scientist_5_texure;
        public static Texture2D Scientist_6_texure;
        public static Texture2D Scientist_7_texure;

        /// <summary>
        /// Eight frames numbered 1 through 8 with no 0. Field SuperEnemy_N_texure loads asset
        /// SuperEnemyN.
        /// </summary>
        public static Texture2D SuperEnemy_1_texure;
        public static Texture2D SuperEnemy_2_texure;
        public static Texture2D SuperEnemy_3_texure;
        public static Texture2D SuperEnemy_4_texure;
        public static Texture2D SuperEnemy_5_texure;
        public static Texture2D SuperEnemy_6_texure;
        public static Texture2D SuperEnemy_7_texure;
        public static Texture2D SuperEnemy_8_texure;

        /// <summary>
        /// Boss part textures, loaded last in InitializeGraphics from "Images\Enemy". Boss2 has
        /// three sprites, and Boss3 has a center part and a ring part.
        /// </summary>
        public static Texture2D Boss1_texure;
        public static Texture2D Boss2_1_texure;
        public static Texture2D Boss2_2_texure;
        public static Texture2D Boss2_3_texure;
        public static Texture2D Boss3_center_texure;
        public static Texture2D Boss3_ring_texure;
        public static Texture2D Eye_texure;
        public static Texture2D LeftHand_texure;
        public static Texture2D RightHand_texure;
        public static Texture2D Lisa_texure;


        //////////////////////////////////////////////////////////////////

        public static BodyInstructions dialogue_trigger_body_instructions;
        /// <summary>
        /// Texture that pairs with dialogue_trigger_body_instructions. The two are loaded one after
        /// the other.
        /// </summary>
        public static Texture2D dialogue_trigger_texture;

        #region Audio Variables
        /// <summary>
        /// XACT engine created in InitializeSound. The sound bank and the wave bank are both built
        /// against it.
        /// </summary>
        public static AudioEngine audio_engine;
        /// <summary>
        /// XACT sound bank, read straight from a file path rather than through ContentManager.
        /// </summary>
        public static SoundBank sound_bank;
        /// <summary>
        /// XACT wave bank tied to audio_engine.
        /// </summary>
        public static WaveBank wave_bank;
        public static Cue back_ground_music;
        public static Cue menu_screen_music;
        #endregion


        /// <summary>
        /// Story levels in play order. Index 0 is the tutorial, and index N holds "LevelN" for N
        /// from 1 to 25.
        /// </summary>
        public static List<Level> levels;
        /// <summary>
        /// Display names for the story levels. "Tutorial" is at index 0.
        /// </summary>
        public static List<string> level_names;

        /// <summary>
        /// Challenge levels. Index i holds "Challenge" followed by i + 1.
        /// </summary>
        public static List<Level> challenges;
        /// <summary>
        /// Challenge names, at the same index as their level in challenges.
        /// </summary>
        public static List<string> challenge_names;

        /// <summary>
        /// Player progress, created and read from disk in InitializeGameContent. Save writes it
        /// back to the same path.
        /// </summary>
        public static SavedData saved_data;
        
        public static DialogScript[,] dialog;

        /// <summary>
        /// The only sound loaded through ContentManager rather than through the XACT banks.
        /// </summary>
        public static SoundEffect SFX_typewriter;

        //loads textures and fonts
        public static void Initialize(ContentManager content_manager)
        {
            // Graphics load first. This also creates particle_factory and loads every particle and
            // body instruction set.
            InitializeGraphics(content_manager);
            // The XACT engine and banks are set up between graphics and game content.
            InitializeSound(content_manager);
            // Saved data, levels and challenges load last.
            InitializeGameContent(content_manager);
        }

        /// <summary>
        /// Assigns every texture, font, particle instruction set and body instruction set. Each
        /// Load call throws if its asset name is absent from the built content, which stops the
        /// rest of the method.
        /// </summary>
        public static void InitializeGraphics(ContentManager content_manager)
        {

            // Calling this method again replaces the factory with a new instance.
            particle_factory = new ParticleFactory();

            // Asset names are relative to the ContentManager's root directory and carry no file
            // extension.
            background_texture = content_manager.Load<Texture2D>("Images\\BackgroundAlt3");
            status_panel_texture = content_manager.Load<Texture2D>("Images\\StatusPanelAlt");
            // Same asset name as the next line and explosion_textures, so the cache hands all
            // three fields the one texture.
            cursor_texture = content_manager.Load<Texture2D>("Images\\ExplosionParticle");
            default_Enemy_texture = content_manager.Load<Texture2D>("Images\\ExplosionParticle");

            // This third Load of "ExplosionParticle" is a cache hit and does not read the file
            // again.
            explosion_textures = content_manager.Load<Texture2D>("Images\\ExplosionParticle");

            // Crate, block, button, gate and pack textures, all from the Images folder root.
            metal_block_texture = content_manager.Load<Texture2D>("Images\\GrayBlock");
            wood_block_texture = content_manager.Load<Texture2D>("Images\\WoodBlock");
            blank_textures = content_manager.Load<Texture2D>("Images\\Blank");
            wood_crate_texture = content_manager.Load<Texture2D>("Images\\WoodCrateAlt");
            metal_crate_texture = content_manager.Load<Texture2D>("Images\\MetalCrate");
            button_unpressed_texture = content_manager.Load<Texture2D>("Images\\ButtonUnpressed");
            button_pressed_texture = content_manager.Load<Texture2D>("Images\\ButtonPressed");
            gate_texture = content_manager.Load<Texture2D>("Images\\Gate");
            health_pack_texture = content_manager.Load<Texture2D>("Images\\HealthPack");
            poison_pack_texture = content_manager.Load<Texture2D>("Images\\PoisonPack");

            status_bar_texture = content_manager.Load<Texture2D>("Images\\StatusBar");
            level_grid_texture = content_manager.Load<Texture2D>("Images\\LevelGrid");

            // Cannon, projectile, laser and barrel textures for in-level objects.
            cannon_texture = content_manager.Load<Texture2D>("Images\\Cannon");
            cannon_ball_texture = content_manager.Load<Texture2D>("Images\\CannonBall");
            vortex_texture = content_manager.Load<Texture2D>("Images\\Vortex");
            energy_ball_texture = content_manager.Load<Texture2D>("Images\\EnergyBall");
            laser_texture = content_manager.Load<Texture2D>("Images\\Laser");
            laser_beam_texture = content_manager.Load<Texture2D>("Images\\LaserBeam");
            explosive_barrel_texture = content_manager.Load<Texture2D>("Images\\ExplosiveBarrel");

            //load particles
            smoke_texture = content_manager.Load<Texture2D>("Images\\Particles\\Smoke");
            fire_texture = content_manager.Load<Texture2D>("Images\\Particles\\Fire");
            // Fixed at ten entries. Any code that picks a frame must keep its index in the range 0
            // to 9.
            lightning_texture = new Texture2D[10];
            // The slot index is one lower than the number in the asset name.
            lightning_texture[0] = content_manager.Load<Texture2D>("Images\\LightningAltAlt1");
            lightning_texture[1] = content_manager.Load<Texture2D>("Images\\LightningAltAlt2");
            lightning_texture[2] = content_manager.Load<Texture2D>("Images\\LightningAltAlt3");
            lightning_texture[3] = content_manager.Load<Texture2D>("Images\\LightningAltAlt4");
            lightning_texture[4] = content_manager.Load<Texture2D>("Images\\LightningAltAlt5");
            lightning_texture[5] = content_manager.Load<Texture2D>("Images\\LightningAltAlt6");
            lightning_texture[6] = content_manager.Load<Texture2D>("Images\\LightningAltAlt7");
            lightning_texture[7] = content_manager.Load<Texture2D>("Images\\LightningAltAlt8");
            lightning_texture[8] = content_manager.Load<Texture2D>("Images\\LightningAltAlt9");
            lightning_texture[9] = content_manager.Load<Texture2D>("Images\\LightningAltAlt10");

            // The field's name and its asset's name differ. The texture comes from
            // "Particles\Explosion".
            psychic_gradient = content_manager.Load<Texture2D>("Images\\Particles\\Explosion");
            wood_splinter_texture = content_manager.Load<Texture2D>("Images\\Particles\\WoodSplinterAlt");

            // Two separate assets: the meter background from the Images root and the fill circle
            // from Particles.
            status_meter_background = content_manager.Load<Texture2D>("Images\\StatusMeterBackground");
            fill_circle = content_manager.Load<Texture2D>("Images\\Particles\\FillCircle");

            lightning_ball = content_manager.Load<Texture2D>("Images\\LightningBall");

            //just for title screen
            E114_title = content_manager.Load<Texture2D>("Images\\elly_test");

            // Alert and search textures.
            alert_texture = content_manager.Load<Texture2D>("Images\\Alert");
            search_texture = content_manager.Load<Texture2D>("Images\\Search");

            sweat_drop_texture = content_manager.Load<Texture2D>("Images\\Particles\\SweatDrop");

            // Debug overlay textures, loaded on every start like the rest.
            seen_texture = content_manager.Load<Texture2D>("Images\\Debug\\SeenTexture");
            has_object_texture = content_manager.Load<Texture2D>("Images\\Debug\\HasObjectTexture");
            target_texture = content_manager.Load<Texture2D>("Images\\Debug\\TargetTexture");
            visited_texture = content_manager.Load<Texture2D>("Images\\Debug\\VisitedTexture");


            //effect instructions
            black_white_fade_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\BlackWhiteFadeInstructions");
            // Each line reads a ParticleInstructions asset. The folder name contains a space, so
            // the path must be kept exactly as written.
            fire_fade_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\FireFadeInstructions");
            psychic_gradient_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\PsychicGradient");
            psychic_gradient_shockwave_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\PsychicGradientShockwave");
            psychic_gradient_ball_generation_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\PsychicGradientBallGeneration");
            wood_splinter_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\WoodSplinter");
            energy_flame_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\EnergyFlame");
            laser_flare_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\LaserFlare");
            blood_splatter_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\BloodSplatter");
            flame_thrower_smoke_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\FlameThrowerSmoke");
            sweat_particle_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\SweatParticleInstructions");
            enemy_vortex_particle_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\EnemyVortexInstructions");
            chaos_flame_smoke_instructions = content_manager.Load<ParticleInstructions>("Particle Instructions\\ChaosFlameSmoke");

            //instructions 
            wood_crate_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\WoodCrateFRS");
            // Body instructions for crates, the cursor, enemies, blocks and other objects.
            metal_crate_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\MetalCrateFRS");
            cursor_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\CursorBodyInstructions");
            default_Enemy_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\DefaultEnemyNF");
            // Same asset as the next line, so metal and wood blocks share one BodyInstructions
            // object.
            metal_block_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\DefaultBlockBodyInstructions");
            wood_block_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\DefaultBlockBodyInstructions");
            ball_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\Ball");
            vertical_block_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\VerticalBlock");
            horizontal_block_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\HorizontalBlock");
            item_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\Item");
            cannon_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\Cannon");
            cannon_ball_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\CannonBall");
            vortex_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\Vortex");
            explosive_barrel_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\ExplosiveBarrel");
            // Boss bodies, loaded from FirstBoss, SecondBoss, ThirdBoss and FinalBoss.
            first_boss_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\FirstBoss");
            second_boss_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\SecondBoss");
            third_boss_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\ThirdBoss");
            final_boss_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\FinalBoss");

            //new test textures
            Scientist_0_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Scientist0");
            // Scientist frames 1 to 7. Frame 0 is loaded on the line just above.
            Scientist_1_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Scientist1");
            Scientist_2_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Scientist2");
            Scientist_3_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Scientist3");
            Scientist_4_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Scientist4");
            Scientist_5_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Scientist5");
            Scientist_6_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Scientist6");
            Scientist_7_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Scientist7");

            // Numbering starts at 1 for these assets and fields alike.
            SuperEnemy_1_texure = content_manager.Load<Texture2D>("Images\\Enemy\\SuperEnemy1");
            SuperEnemy_2_texure = content_manager.Load<Texture2D>("Images\\Enemy\\SuperEnemy2");
            SuperEnemy_3_texure = content_manager.Load<Texture2D>("Images\\Enemy\\SuperEnemy3");
            SuperEnemy_4_texure = content_manager.Load<Texture2D>("Images\\Enemy\\SuperEnemy4");
            SuperEnemy_5_texure = content_manager.Load<Texture2D>("Images\\Enemy\\SuperEnemy5");
            SuperEnemy_6_texure = content_manager.Load<Texture2D>("Images\\Enemy\\SuperEnemy6");
            SuperEnemy_7_texure = content_manager.Load<Texture2D>("Images\\Enemy\\SuperEnemy7");
            SuperEnemy_8_texure = content_manager.Load<Texture2D>("Images\\Enemy\\SuperEnemy8");

            // Every E114 frame asset carries the "Alt" suffix.
            E114_normal_0_texure = content_manager.Load<Texture2D>("Images\\E114\\E114Normal0Alt");
            E114_normal_1_texure = content_manager.Load<Texture2D>("Images\\E114\\E114Normal1Alt");
            E114_normal_2_texure = content_manager.Load<Texture2D>("Images\\E114\\E114Normal2Alt");
            E114_normal_3_texure = content_manager.Load<Texture2D>("Images\\E114\\E114Normal3Alt");
            E114_normal_4_texure = content_manager.Load<Texture2D>("Images\\E114\\E114Normal4Alt");
            E114_normal_5_texure = content_manager.Load<Texture2D>("Images\\E114\\E114Normal5Alt");
            E114_normal_6_texure = content_manager.Load<Texture2D>("Images\\E114\\E114Normal6Alt");
            E114_normal_7_texure = content_manager.Load<Texture2D>("Images\\E114\\E114Normal7Alt");
            E114_normal_8_texure = content_manager.Load<Texture2D>("Images\\E114\\E114Normal8Alt");
            E114_normal_9_texure = content_manager.Load<Texture2D>("Images\\E114\\E114Normal9Alt");

            // Enemy frames 0 to 4 from the Enemy folder.
            Enemy_normal_0_texure = content_manager.Load<Texture2D>("Images\\Enemy\\EnemyNormal0");
            Enemy_normal_1_texure = content_manager.Load<Texture2D>("Images\\Enemy\\EnemyNormal1");
            Enemy_normal_2_texure = content_manager.Load<Texture2D>("Images\\Enemy\\EnemyNormal2");
            Enemy_normal_3_texure = content_manager.Load<Texture2D>("Images\\Enemy\\EnemyNormal3");
            Enemy_normal_4_texure = content_manager.Load<Texture2D>("Images\\Enemy\\EnemyNormal4");

            // Asset folder "Final Boss Form 2" contains spaces, and the file names use
            // underscores.
            final_boss_form_2_0 = content_manager.Load<Texture2D>("Images\\Final Boss Form 2\\FinalBossForm2_0");
            final_boss_form_2_1 = content_manager.Load<Texture2D>("Images\\Final Boss Form 2\\FinalBossForm2_1");
            final_boss_form_2_2 = content_manager.Load<Texture2D>("Images\\Final Boss Form 2\\FinalBossForm2_2");
            final_boss_form_2_3 = content_manager.Load<Texture2D>("Images\\Final Boss Form 2\\FinalBossForm2_3");
            final_boss_form_2_4 = content_manager.Load<Texture2D>("Images\\Final Boss Form 2\\FinalBossForm2_4");

            // The one SpriteFont shared by all text drawing.
            font_text = content_manager.Load<SpriteFont>("Fonts\\textfont");

            // Loaded from "Images\next_arrow".
            next_arrow = content_manager.Load<Texture2D>("Images\\next_arrow");
            
            // One dialogue box texture for each of the two speakers.
            dialog_box_E114 = content_manager.Load<Texture2D>("Images\\E114dialoguebox");
            dialog_box_L15A = content_manager.Load<Texture2D>("Images\\L15Adialoguebox");

            // Body instructions and texture for dialogue triggers, loaded back to back.
            dialogue_trigger_body_instructions = content_manager.Load<BodyInstructions>("Body Instructions\\DialogueTrigger");
            dialogue_trigger_texture = content_manager.Load<Texture2D>("Images\\DialogueTrigger");

            // Boss textures. Boss2 has three sprite frames, and Boss3 has a separate center and
            // ring.
            Boss1_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Boss1");
            Boss2_1_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Boss2Sprite1");
            Boss2_2_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Boss2Sprite2");
            Boss2_3_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Boss2Sprite3");
            Boss3_center_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Boss3Center");
            Boss3_ring_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Boss3Ring");
            Eye_texure = content_manager.Load<Texture2D>("Images\\Enemy\\Eye");
            LeftHand_texure = content_manager.Load<Texture2D>("Images\\Enemy\\LeftHand");
            RightHand_texure = content_manager.Load<Texture2D>("Images\\Enemy\\RightHand");
            Lisa_texure = content_manager.Load<Texture2D>("Images\\Enemy\\lisa");

        }

        /// <summary>
        /// Fills saved_data, levels, level_names, challenges and challenge_names. Each list is
        /// built fresh on every call, so a second call replaces the old lists rather than adding to
        /// them.
        /// </summary>
        public static void InitializeGameContent(ContentManager content_manager)
        {
            // The SavedData object is created before Load runs on it, so saved_data is never null
            // once this line has run.
            saved_data = new SavedData();
            // Reads progress from Constants.SAVE_FILE_PATH. Save later writes to the same path.
            saved_data.Load(Constants.SAVE_FILE_PATH);


            //load levels
            levels = new List<Level>();
            // Added first, so the tutorial sits at index 0 and LevelN at index N.
            levels.Add(content_manager.Load<Level>("Levels\\TutorialLevel"));

            // Levels are appended in numeric order. Inserting a level anywhere shifts the index of
            // every level after it.
            levels.Add(content_manager.Load<Level>("Levels\\Level1"));
            levels.Add(content_manager.Load<Level>("Levels\\Level2"));
            levels.Add(content_manager.Load<Level>("Levels\\Level3"));
            levels.Add(content_manager.Load<Level>("Levels\\Level4"));
            levels.Add(content_manager.Load<Level>("Levels\\Level5"));
            levels.Add(content_manager.Load<Level>("Levels\\Level6"));
            levels.Add(content_manager.Load<Level>("Levels\\Level7"));
            levels.Add(content_manager.Load<Level>("Levels\\Level8"));
            levels.Add(content_manager.Load<Level>("Levels\\Level9"));
            levels.Add(content_manager.Load<Level>("Levels\\Level10"));

            levels.Add(content_manager.Load<Level>("Levels\\Level11"));
            levels.Add(content_manager.Load<Level>("Levels\\Level12"));
            levels.Add(content_manager.Load<Level>("Levels\\Level13"));
            levels.Add(content_manager.Load<Level>("Levels\\Level14"));
            levels.Add(content_manager.Load<Level>("Levels\\Level15"));
            levels.Add(content_manager.Load<Level>("Levels\\Level16"));
            levels.Add(content_manager.Load<Level>("Levels\\Level17"));
            levels.Add(content_manager.Load<Level>("Levels\\Level18"));
            levels.Add(content_manager.Load<Level>("Levels\\Level19"));
            levels.Add(content_manager.Load<Level>("Levels\\Level20"));

            levels.Add(content_manager.Load<Level>("Levels\\Level21"));
            levels.Add(content_manager.Load<Level>("Levels\\Level22"));
            levels.Add(content_manager.Load<Level>("Levels\\Level23"));
            levels.Add(content_manager.Load<Level>("Levels\\Level24"));
            levels.Add(content_manager.Load<Level>("Levels\\Level25"));

            // Names are appended in order starting from index 0. Any code that pairs a name with a
            // level uses the same index in both lists.
            level_names = new List<string>();
            // Index 0 matches the tutorial at levels[0].
            level_names.Add("Tutorial");
            level_names.Add("Awakening");
            level_names.Add("Escape");
            level_names.Add("Tik-Tok");
            level_names.Add("Toxic");

            level_names.Add("Crawlspace");
            level_names.Add("R010");
            level_names.Add("Bombs-away");
            level_names.Add("Redirection");
            level_names.Add("Options");

            level_names.Add("Cages");
            level_names.Add("Experiments");
            level_names.Add("A30N");
            level_names.Add("TNT");
            level_names.Add("Killer Instinct");

            level_names.Add("Things in Nature");
            level_names.Add("Chain Reaction");
            level_names.Add("Experiments 2");
            level_names.Add("B105");
            level_names.Add("Light Speed");

            level_names.Add("Infiltration");
            level_names.Add("Archery");
            level_names.Add("Flowing Tears");
            level_names.Add("Experiments 3");
            level_names.Add("The Reunion");



            //load challenges
            challenges = new List<Level>();
            // Six challenges. "ChallengeN" lands at index N - 1.
            challenges.Add(content_manager.Load<Level>("Levels\\Challenge1"));
            challenges.Add(content_manager.Load<Level>("Levels\\Challenge2"));
            challenges.Add(content_manager.Load<Level>("Levels\\Challenge3"));
            challenges.Add(content_manager.Load<Level>("Levels\\Challenge4"));
            challenges.Add(content_manager.Load<Level>("Levels\\Challenge5"));
            challenges.Add(content_manager.Load<Level>("Levels\\Challenge6"));

            // Six names in the same order as challenges, so "Challenge N" sits at index N - 1,
            // next to its level.
            challenge_names = new List<string>();
            challenge_names.Add("Challenge 1");
            challenge_names.Add("Challenge 2");
            challenge_names.Add("Challenge 3");
            challenge_names.Add("Challenge 4");
            challenge_names.Add("Challenge 5");
            challenge_names.Add("Challenge 6");
        }

        /// <summary>
        /// XACT objects are built from file paths rather than asset names, so their paths include
        /// the "Content" folder and file extensions. The typewriter sound goes through
        /// ContentManager and so omits both.
        /// </summary>
        public static void InitializeSound(ContentManager content_manager)
        {
            // The engine comes first, because both bank constructors take it as an argument.
            audio_engine = new AudioEngine("Content\\Audio\\SoundEngine.xgs");
            // The sound bank file name contains a space and must match the built XACT project's
            // output.
            sound_bank = new SoundBank(audio_engine, "Content\\Audio\\Sound Bank.xsb");
            // Wave bank for the same engine. The bank's file must be present at this path when
            // this line runs, or the constructor throws.
            wave_bank = new WaveBank(audio_engine, "Content\\Audio\\Wave Bank.xwb");
            // Path relative to the content root, unlike the three XACT file paths above.
            SFX_typewriter = content_manager.Load<SoundEffect>("Audio\\typewriter-key");
        }

        /// <summary>
        /// Writes the shared saved_data to Constants.SAVE_FILE_PATH. saved_data is null until
        /// InitializeGameContent runs, so calling this earlier throws a NullReferenceException.
        /// </summary>
        public static void Save()
        {
            saved_data.Save(Constants.SAVE_FILE_PATH);
        }

        public static void Load()
        {
        }
    }
}
