/*
 * A fearless boss enemy driven by a FinalBossController. While lasers are switched on, it emits a
 * BossLaserBeam every update, each turned DTHETA further than the last. It carries a ChaosFlame
 * that is queued at construction, moved to the boss every update and deleted with it. Damage
 * counts only once the invincibility counter has run out, and a hit restarts that counter. At zero
 * hp, Update marks the boss dead, scares one nearby enemy, removes it and leaves a blood splatter.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Box2DX.Collision;
using Box2DX.Dynamics;
using Box2DX.Common;

using ContentLibrary;

namespace MindBender
{
    public class FinalBoss : Enemy
    {
        public const float ENEMY_SIZE = 25f;
        public const float ENEMY_ATTACK_DAMAGE = 100f;
        public const float ENEMY_COLLISION_DAMAGE = 10f;
        public const int ENEMY_INVINCIBILITY = 30;
        public const float ENEMY_HP = 100;
        public const float MAX_TURN = 5f;
        public const int LASER_FIRE_DELAY = 1;
        public const float DTHETA = 0.5f;

        private float laser_angle;
        private ChaosFlame chaos_flame;
        private bool shoots_lasers;

        public FinalBoss(Level level, float location_x, float location_y, int association, int direction) :
            base(level, location_x, location_y, association, direction, ENEMY_HP)
        {
            this.level.InsertionQueue.Dequeue();

            BodyInstructions bodyInstructions = Data.final_boss_body_instructions;
            bodyInstructions.SetFilterGroup(-999);
            SetBody(bodyInstructions, location_x, location_y);

            AddController(new FinalBossController(this));

            chaos_flame = new ChaosFlame(level, new Vector2(location_x, location_y));
            this.level.InsertionQueue.Enqueue(chaos_flame);

            shoots_lasers = false;
        }

        private void Fire()
        {
            // The angle is in degrees, since Draw converts it, so with DTHETA 0.5 a full sweep
            // takes 720 updates while lasers are on.
            laser_angle += DTHETA;
            level.InsertionQueue.Enqueue(new BossLaserBeam(level, Body.GetPosition().X, Body.GetPosition().Y, laser_angle));
        }

        public override void Update()
        {

            if (shoots_lasers)
            {
                Fire();
            }

            if (invincibility > 0)
                invincibility -= 1;

            if (hp <= 0)
            {
                this.dead = true;
                // Scans all 360 degrees out to FLEE_RADIUS without the boss itself. Because of the
                // break, only the first non-fearless enemy found is scared.
                List<PhysicsObject> near_by_objects = level.LevelGrid.Scan(Body.GetPosition(), 0, FLEE_RADIUS, 360);
                near_by_objects.Remove(this);
                foreach (PhysicsObject physics_object in near_by_objects)
                {
                    if (physics_object is Enemy && !((Enemy)physics_object).Fearless)
                    {
                        ((Enemy)physics_object).Scared = true;
                        break;
                    }
                }
                RemoveFromLevel();
                level.InsertionQueue.Enqueue(new BloodSplatter(level, Util.Convert(Body.GetPosition())));
            }

            // These status fields are still written on the update in which the boss dies.
            enemy_status.Location = Util.Convert(Body.GetPosition());
            enemy_status.Theta = Util.RadianToDegree(sprite_rotation);
            enemy_status.Status = this.state;

            hurt_progress--;

            chaos_flame.Location = Util.Convert(Body.GetPosition());
        }

        public override void Collide(PhysicsObject physics_object, float speed)
        {
            // A Cursor touching the boss takes 100 at any speed. Since that cast succeeded, it is
            // also Destructable, so above DAMAGING_SPEED it takes 110 in total.
            if (physics_object is Cursor)
            {
                ((Destructable)physics_object).ApplyDamage(EnemyAttackDamage);
            }

            if (physics_object is Destructable && speed > Constants.DAMAGING_SPEED)
            {
                ((Destructable)physics_object).ApplyDamage(ENEMY_COLLISION_DAMAGE);
            }
        }

        public override void ApplyDamage(float damage)
        {
            // Hits during invincibility are ignored, and a landed hit restarts the 30-update
            // window, so at most one hit counts every 30 updates.
            if (invincibility <= 0f)
            {
                hp -= damage;
                invincibility = EnemyInvincibility;
                hurt_progress = MAX_HURT_PROGRESS;
            }
        }

        public override void RemoveFromLevel()
        {
            base.RemoveFromLevel();
            // Starts the level countdown at 300 and queues the flame for deletion so it does not
            // outlive the boss.
            level.LevelCountDown = 300;
            level.DeletionQueue.Enqueue(chaos_flame);
            Data.sound_bank.PlayCue("Lisa Dies");
        }

        public override void Draw(SpriteBatch sprite_batch)
        {
            // The tint blends by remaining invincibility between 0 and ENEMY_INVINCIBILITY. The
            // eye turns with laser_angle to face the latest beam, and ENEMY_SIZE serves as the
            // origin in texture pixels.
            sprite_batch.Draw(Data.Eye_texure, Util.Convert(Body.GetPosition()), null, Util.GetBlend(invincibility, 0f, ENEMY_INVINCIBILITY, Color.White, Color.Red), Util.DegreeToRadian(laser_angle), new Vector2(FinalBoss.ENEMY_SIZE, FinalBoss.ENEMY_SIZE),
                         1f, SpriteEffects.None, 0.5f);
        }

        public override GameObjectSource GetSource()
        {
            // Uses start_direction, so recreating the boss restores its initial facing.
            return new GameObjectSource(Constants.REAL_FINAL_BOSS_INDEX, Body.GetPosition(), association, start_direction);
        }

        public override string GetTypeInfo()
        {
            return "Final Boss";
        }

        public override float TurnRadius
        {
            get
            {
                return MAX_TURN;
            }
        }   

        public override float EnemyAttackDamage
        {
            get
            {
                return ENEMY_ATTACK_DAMAGE;
            }
        }

        public override float EnemyCollisionDamage
        {
            get
            {
                return FinalBoss.ENEMY_COLLISION_DAMAGE;
            }
        }

        public override int EnemyInvincibility
        {
            get
            {
                return FinalBoss.ENEMY_INVINCIBILITY;
            }
        }

        /// <summary>
        /// The scare loop in Update skips any enemy that reports true here.
        /// </summary>
        public override bool Fearless
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// While true, every Update fires one beam.
        /// </summary>
        public bool ShootsLasers
        {
            get
            {
                return shoots_lasers;
            }
            set
            {
                shoots_lasers = value;
            }
        }

        public float LaserAngle
        {
            get
            {
                return laser_angle;
            }
            set
            {
                laser_angle = value;
            }
        }


    }
}
