/*
 * Fills a panel with a difficulty's stat modifiers and its loot drop-rate multipliers, or hides
 * the panel when it gets no difficulty.
 */
using System.Linq;
using Loot;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GuildHall.QuestSlip
{
	public class DifficultyInformationDisplay : UIBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI _commonRarityMultiplierText;

		[SerializeField]
		private TextMeshProUGUI _enemyArmorModificationText;

		[SerializeField]
		private TextMeshProUGUI _enemyHealthModificationText;

		[SerializeField]
		private TextMeshProUGUI _enemyMovementModificationText;

		[SerializeField]
		private TextMeshProUGUI _mysticRarityMultiplierText;

		[SerializeField]
		private TextMeshProUGUI _playerArmorModificationText;

		[SerializeField]
		private TextMeshProUGUI _playerHealthModificationText;

		[SerializeField]
		private TextMeshProUGUI _playerMovementModificationText;

		[SerializeField]
		private TextMeshProUGUI _rareRarityMultiplierText;

		[SerializeField]
		private TextMeshProUGUI _showsEnemyDiceText;

		[SerializeField]
		private TextMeshProUGUI _tileDeathRecoveryText;

		public void DifficultySettingSelected(DifficultySetting.Difficulty difficulty)
		{
			// A null difficulty hides the whole object and leaves every text as it was.
			if (difficulty == null)
			{
				base.gameObject.SetActive(false);
				return;
			}
			// This note is shown only when the difficulty does not let the player see enemy dice
			// assignments.
			this._showsEnemyDiceText.gameObject.SetActive(!difficulty.SeeEnemyDiceAssignment);
			// Modifiers are stored as fractions and shown as percentages: 0.25 becomes "25%" and
			// 1.5 becomes "150%".
			this._tileDeathRecoveryText.text = string.Format("{0}%", difficulty.DeathRecoveryAmount * 100f);
			this._playerHealthModificationText.text = string.Format("{0}%", difficulty.PlayerHealthStatModifier * 100f);
			this._playerArmorModificationText.text = string.Format("{0}%", difficulty.PlayerArmorStatModifier * 100f);
			this._playerMovementModificationText.text = string.Format("{0}%", difficulty.PlayerMovementStatModifier * 100f);
			this._enemyHealthModificationText.text = string.Format("{0}%", difficulty.EnemyHealthStatModifier * 100f);
			this._enemyArmorModificationText.text = string.Format("{0}%", difficulty.EnemyArmorStatModifier * 100f);
			this._enemyMovementModificationText.text = string.Format("{0}%", difficulty.EnemyMovementStatModifier * 100f);
			// First throws InvalidOperationException if the difficulty has no multiplier entry for
			// Common, and the same holds for Rare and Mystic below. A multiplier of 2 shows as
			// "x2".
			this._commonRarityMultiplierText.text = string.Format("x{0}", difficulty.DropRateMultipliers.First((DifficultySetting.DifficultyDropRateMultiplier x) => x.Rarity == LootRarity.Common).Multiplier);
			this._rareRarityMultiplierText.text = string.Format("x{0}", difficulty.DropRateMultipliers.First((DifficultySetting.DifficultyDropRateMultiplier x) => x.Rarity == LootRarity.Rare).Multiplier);
			this._mysticRarityMultiplierText.text = string.Format("x{0}", difficulty.DropRateMultipliers.First((DifficultySetting.DifficultyDropRateMultiplier x) => x.Rarity == LootRarity.Mystic).Multiplier);
		}
	}
}
