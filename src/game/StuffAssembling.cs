/*
 * Long-press item that InitStuff, run from Start, sets up by replacing every renderer's materials
 * with a single placeholder material. The originals are kept so they can be put back.
 * SwitchUnoccupiedMaterial saves one list per renderer, and RestoreMaterial puts them back by
 * index.
 */
namespace game
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// 装配物品
    /// </summary>
    public class StuffAssembling : LongPressStuffBase
    {
        /// <summary>
        /// 备份材质
        /// </summary>
        List<List<Material>> m_BackupMaterials = new List<List<Material>>();

        /// <summary>
        /// 空置时材质球
        /// </summary>
        [Tooltip("空置时所需材质球")]
        public Material m_UnoccupiedMaterial;

        public void SwitchUnoccupiedMaterial()
        {
            if (m_UnoccupiedMaterial == null || m_Renderers == null)
            {
                return;
            }

            var count = m_Renderers.Length;
            for (int i = 0; i < count; i++)
            {
                var renderer = m_Renderers[i];

                // Each call appends one backup per renderer, so a renderer with 3 materials ends
                // with 1 and its 3 are saved.
                var sharesMaterials = renderer.sharedMaterials.ToList();
                List<Material> backupMaterials = new List<Material>();
                var sharescount = sharesMaterials.Count;
                for (int j = 0; j < sharescount; j++)
                {
                    backupMaterials.Add(sharesMaterials[j]);
                }
                m_BackupMaterials.Add(backupMaterials);

                sharesMaterials.Clear();
                sharesMaterials.Add(m_UnoccupiedMaterial);
                // After the swap the base class's colour pulse tints this placeholder, since it
                // writes to whatever materials the renderers have.
                renderer.materials = sharesMaterials.ToArray();
            }
        }

        public void RestoreMaterial()
        {
            // Needs one backup per renderer, so nothing is restored if the placeholder was never
            // applied. Backups are read from index 0, so after repeated switches the first saved
            // set is used.
            if (m_Renderers == null || m_BackupMaterials.Count < m_Renderers.Length)
            {
                return;
            }

            var count = m_Renderers.Length;
            for (int i = 0; i < count; i++)
            {
                var renderer = m_Renderers[i];

                var sharesMaterials = renderer.sharedMaterials.ToList();
                sharesMaterials.Clear();
                // Restore only runs when SwitchUnoccupiedMaterial saved a backup for each renderer.
                List<Material> backupMaterials = m_BackupMaterials[i];
                var backupcount = backupMaterials.Count;
                for (int j = 0; j < backupcount; j++)
                {
                    sharesMaterials.Add(backupMaterials[j]);
                }

                renderer.materials = sharesMaterials.ToArray();
            }
        }

        public override void InitStuff()
        {
            base.InitStuff();
            m_Type = EventWashingStuffType.Assembling;
            // Assembling items start with the placeholder applied.
            SwitchUnoccupiedMaterial();
        }
    }
}
