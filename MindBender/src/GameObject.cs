using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MindBender;

namespace MindBender
{
    /// <summary>
    /// Base of every level object; subclasses supply Update and the three draw layers, and may
    /// override the info methods that feed ToString.
    /// </summary>
    public abstract class GameObject : Drawable
    {

        // the containing level

        protected Level level;

        // a flag to indicate if the GameObject is in a valid level,
        // or if it is being used as a template

        protected bool is_in_level;

        // the default constructor just initializes the level
        // reference and marks itself as in a level

        public GameObject(Level level)
        {
            this.level = level;
            is_in_level = true;
        }

        // update is an abstract method defined by every game object,
        // called once every frame

        public abstract void Update();

        // the information methods just return strings about the object

        public override string ToString()
        {
            // Each info line is added only when its getter returns non-null, so an object with no
            // overrides still shows a Type line and nothing else.
            string info = "";
            string type_info = GetTypeInfo();
            string location_info = GetLocationInfo();
            string association_info = GetAssociationInfo();
            string direction_info = GetDirectionInfo();
            string other_info = GetOtherInfo();
            if (type_info != null)
                info += "Type  : " + type_info + "\n";
            if (location_info != null)
                info += "Locat : " + location_info + "\n";
            if (association_info != null)
                info += "Assoc : " + association_info + "\n";
            if (direction_info != null)
                info += "Direc : " + direction_info + "\n";
            if (other_info != null)
                info += "Other : " + other_info + "\n";
            return info;
        }

        // removes the object from its level
        public virtual void RemoveFromLevel()
        {
            
            // Removal is deferred through the level's deletion queue, so calling this while the
            // level iterates its objects does not change the collection mid-loop.
            level.DeletionQueue.Enqueue(this);
        }

        // these methods return display string by default
        public virtual string GetTypeInfo() { return "Morgan's Fault"; }
        public virtual string GetLocationInfo() { return null; }
        public virtual string GetAssociationInfo() { return null; }
        public virtual string GetDirectionInfo() { return null; }
        public virtual string GetOtherInfo() { return null; }

        public abstract void DrawBackLayer(SpriteBatch spriteBatch);

        public abstract void Draw(SpriteBatch spriteBatch);

        public abstract void DrawFrontLayer(SpriteBatch spriteBatch);

        /// <summary>
        /// Additive drawing is optional, so the default draws nothing.
        /// </summary>
        public virtual void DrawAdditive(SpriteBatch spriteBatch) { }

        public Level Level { get { return level; } }

        public bool IsInLevel { get { return is_in_level; } }

    }
}
