// The "Map" scene as the engine would load it: level buttons, the conditions panel with one
// unlock row per building slot, the more-gems panel and the home button.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FarmStart
{
    public static class MapScene
    {
        /// <summary>
        /// LevelManager exists before the conditions panel that keeps a reference to it. The panel
        /// body and the Continue button start inactive.
        /// </summary>
        public static void Build()
        {
            Host.Common();
            Transform canvas = Make.UI("Canvas", null);
            LevelManager levelManager = Make.Obj<LevelManager>("LevelManager");

            ConditionsManager conditions = Make.UI("Conditions", canvas).gameObject.AddComponent<ConditionsManager>();
            Transform panel = conditions.transform;
            conditions.levelManager = levelManager;
            conditions.panelAnim = Make.Anim(conditions.gameObject, 0.5f, "show", "hide");
            conditions.raycastBlocker = Make.Image("RaycastBlocker", panel);
            conditions.body = Make.UI("Body", panel).gameObject;
            conditions.body.SetActive(false);
            conditions.btnContinue = Make.Button("Continue", panel, conditions.GoToLevel).gameObject;
            conditions.btnContinueText = Make.Text("Text", conditions.btnContinue.transform, "Continue");
            conditions.btnContinue.SetActive(false);
            conditions.disabledBtnColor = Color.gray;
            conditions.discHolder = Make.UI("Description", panel).gameObject.AddComponent<UpgradingDescription>();
            conditions.discImage = Make.Image("Image", conditions.discHolder.transform);
            conditions.openSound = SFX.PanelOpen;
            conditions.closeSound = SFX.PanelClose;
            Make.Button("Close", panel, conditions.Close);

            // The confirm panel is a sibling under the canvas, not a child of the conditions
            // panel. Its Confirm button calls upgradeConfirmed.
            Transform confirm = Make.UI("UpgradeConfirm", canvas);
            conditions.UpgradeConfirmPanel = Make.Anim(confirm.gameObject, 0.5f, "show", "hide");
            conditions.shadow = Make.Image("Shadow", confirm);
            conditions.image = Make.Image("Image", confirm);
            conditions.spending = Make.Text("Spending", confirm);
            conditions.level = Make.Text("Level", confirm);
            Make.Button("Confirm", confirm, conditions.upgradeConfirmed);

            // The share choices start hidden inside the more-gems panel.
            conditions.moreGems = Make.UI("MoreGems", canvas).gameObject.AddComponent<MoreGems>();
            conditions.moreGems.panelChoices = Make.UI("Choices", conditions.moreGems.transform).gameObject;
            conditions.moreGems.panelChoices.SetActive(false);
            Make.Button("Share", conditions.moreGems.panelChoices.transform, conditions.moreGems.Share);

            // One unlock row per building slot of the level editor: machines 0-5, warehouse 6,
            // water well 7, transporter 8, shop 9.
            Transform rows = Make.UI("Rows", conditions.body.transform);
            for (int slot = 0; slot < 10; slot++)
            {
                ConditionScript row = Make.UI("Slot" + slot, rows).gameObject.AddComponent<ConditionScript>();
                row.slot = slot;
                row.image = Make.Blank("Building" + slot);
                // Every row gets its own array with the same six costs, from 0 at index 0 up to 40
                // at index 5.
                row.gemsCost = new[] { 0, 0, 5, 10, 20, 40 };
                row.conditionsManager = conditions;
                row.levelText = Make.Text("Level", row.transform);
                // row is declared inside the loop body, so each button's lambda upgrades its own
                // row.
                Make.Button("Upgrade", row.transform, () => row.Upgrade(false));
            }

            // Each level button opens the conditions panel, then checks its level: two listeners.
            Transform levels = Make.UI("Levels", canvas);
            for (int level = 1; level <= 5; level++)
            {
                // The copy is needed because the lambda captures a variable. C# for-loop variables
                // are shared across iterations, so capturing level itself would leave every button
                // checking 6, its value after the loop.
                int number = level;
                Make.Button("Level" + level, levels, conditions.Show).onClick.AddListener(() => conditions.CheckThisLevel(number));
            }

            Make.Obj<ReloadGame>("Home");
        }
    }
}
