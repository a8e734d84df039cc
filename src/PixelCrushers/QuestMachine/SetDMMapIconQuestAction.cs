/*
 * Changes the map icon of one or more scene objects when a quest runs this action. Execute
 * resolves the ID to icon components, with an empty ID meaning the quest giver. It copies the
 * icon, tint and direction icon onto each component, also sets the Image on iconGO, and then calls
 * UpdateIcons. Lookup tries QuestEntity names first, then IdentifiableQuestListContainer IDs, and
 * falls back to GameObject.Find only when neither matched. Before proxy serialization the sprites
 * are saved as image paths in the hidden name fields, and after deserialization they are loaded
 * back from those paths.
 */
using UnityEngine;
using PixelCrushers;
using System.Collections.Generic;
using UnityEngine.UI;

namespace PixelCrushers.QuestMachine
{
    /// <summary>
    /// This action sets the icon for a Dungeon Master map at runtime.
    /// </summary>
    public class SetDMMapIconQuestAction : QuestAction
    {
        [Tooltip("ID of entity whose icon to change. Leave blank for quest giver.")]
        [SerializeField]
        private StringField m_id;
        [SerializeField]
        private Sprite m_icon;
        [SerializeField]
        private Color m_tint;
        [SerializeField]
        private Sprite m_directionIcon;

        /// <summary>
        /// Filled only by OnBeforeProxySerialization and read only by OnAfterProxyDeserialization.
        /// </summary>
        [HideInInspector, SerializeField]
        private string m_iconName;
        [HideInInspector, SerializeField]
        private string m_directionIconName;

        public StringField id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public Sprite icon
        {
            get { return m_icon; }
            set { m_icon = value; }
        }

        public Color tint
        {
            get { return m_tint; }
            set { m_tint = value; }
        }

        public Sprite directionIcon
        {
            get { return m_directionIcon; }
            set { m_directionIcon = value; }
        }

        public override void Execute()
        {
            base.Execute();

            var iconComponents = GetIconComponents(StringField.GetStringValue(id));
            if (iconComponents == null)
            {
                if (QuestMachine.debug)
                {
                    Debug.LogWarning("Quest Machine: " + GetType().Name + " can't find any DMMapIcons matching " + id + ".");
                }
                return;
            }

            // An empty list means no loop passes, so nothing changes and no warning is logged.
            for (int i = 0; i < iconComponents.Count; i++)
            {
                var iconComponent = iconComponents[i];
                if (iconComponent == null) continue;
                if (QuestMachine.debug)
                {
                    Debug.Log("Quest Machine: Setting DMMapIcon on " + iconComponent.name + " to " + icon + ".", iconComponent);
                }

                iconComponent.icon = icon;
                iconComponent.tint = tint;
                iconComponent.directionIcon = directionIcon;
                // iconGO must be set on every matched component, because its Image is read here
                // without a null check.
                var image = iconComponent.iconGO.GetComponent<Image>();
                if (image != null)
                {
                    image.sprite = icon;
                    image.color = tint;
                }

                // Called after all fields are assigned so the refresh uses the new values.
                iconComponent.UpdateIcons();
            }
        }

        private List<DMM.DMMapIcon> GetIconComponents(string id)
        {
            var result = new List<DMM.DMMapIcon>();
            // Falls back to the quest giver's ID only when the action belongs to a quest.
            var emptyID = string.IsNullOrEmpty(id) && quest != null;
            if (emptyID) id = StringField.GetStringValue(quest.questGiverID);

            // First check for QuestEntity objects matching the ID:
            var entities = FindObjectsOfType<QuestEntity>();
            foreach (var entity in entities)
            {
                if (object.Equals(entity.name, id))
                {
                    var iconComponent = entity.GetComponentInChildren<DMM.DMMapIcon>();
                    if (iconComponent != null) result.Add(iconComponent);
                    // For the quest giver the first match is enough; with an explicit ID every
                    // matching entity is collected.
                    if (emptyID) return result;
                }
            }

            // Now check for IdentifiableQuestListContainer:
            var containers = FindObjectsOfType<IdentifiableQuestListContainer>();
            foreach (var container in containers)
            {
                var iconComponent = container.GetComponentInChildren<DMM.DMMapIcon>();
                // Contains skips a component already added in the entity pass, so an object that
                // is both entity and container is updated once.
                if (object.Equals(container.id, id) && iconComponent != null && !result.Contains(iconComponent))
                {
                    if (iconComponent != null) result.Add(iconComponent);
                    if (emptyID) return result;
                }
            }

            // Searching by GameObject name happens only when neither typed search found anything.
            if (result.Count == 0)
            {
                var go = GameObject.Find(id);
                var iconComponent = (go != null) ? go.GetComponentInChildren<DMM.DMMapIcon>() : null;
                if (iconComponent != null) result.Add(iconComponent);
            }

            return result;
        }

        public override string GetEditorName()
        {
            // A blank ID shows as Quest Giver, matching how Execute treats it.
            return "Set DMMap Icon: " + (StringField.IsNullOrEmpty(id) ? "Quest Giver" : id.value) + " to " +
                ((icon == null) ? "null" : icon.name);
        }

        public override void OnBeforeProxySerialization()
        {
            // Sprites are stored as paths for the proxy, so a sprite with no path cannot be
            // restored later.
            m_iconName = QuestMachine.GetImagePath(icon);
            m_directionIconName = QuestMachine.GetImagePath(directionIcon);
        }

        public override void OnAfterProxyDeserialization()
        {
            icon = QuestMachine.GetImage(m_iconName);
            directionIcon = QuestMachine.GetImage(m_directionIconName);
        }
    }
}
