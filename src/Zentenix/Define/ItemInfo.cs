/*
 * Declares whether an item appears in a list, No 0 or Yes 1, and the item type codes. Type values
 * run 1 to 43, with 36 and 41 unused because the names placed there alias earlier members. Most
 * early members carry a lower-case key as their comment.
 */
namespace Zentenix.Define
{
    public class ItemInfo
    {
        public ItemInfo()
        {
        }

        public enum List {
            /** リスト非表示 */
            No = 0,
            /** リスト表示 */
            Yes = 1
        }

        public enum Type {
            /** skill */
            Skill = 1,
            /** skill_material */
            SkillMaterial = 2,
            /** overseas */
            Abroad = 3,
            /** overseas_special */
            AbroadSpecial = 4,
            /// <summary>
            /// 5 and 6 are the only values below 20 without a key comment.
            /// </summary>
            VipSupportRoom = 5,
            CleanSupportRoom = 6,
            /** scout_ticket */
            ScoutTicket = 7,
            /** xciting_bonus_box_key */
            ExcitematchEventChanceBonusBoxKey = 8,
            /** extension_contract_ticket */
            ContractTicket = 9,
            /** word */
            Keyword = 10,
            /** player_color_ticket */
            TeamColorTicket = 11,
            /** player_stm_rec_ticket */
            DevelopmentRecoverStaminaTicket = 12,
            /** player_training_card */
            DevelopmentSpecialTrainingCard = 13,
            /** player_cost_up_ticket */
            TeamCostupTicket = 14,
            /** bp_rec_ticket */
            RecoverBpTicket = 15,
            /** skill_material_key */
            SkillMaterialKey = 16,
            /** player_tr_rec_ticket */
            DevelopmentRecoverTrainingCountTicket = 17,
            /** mp_rec_ticket */
            RecoverMpTicket = 18,
            /** event_gacha_ticket */
            GachaTicket = 19,
            ItemGeneral = 20,
            /** ap_rec_ticket */
            RecoverApTicket = 21,
            AbroadTicket = 22,
            /** pennant_medal */
            PennantMedal = 23,
            /** hometown_material */
            HometownMaterial = 24,
            /** skill_open */
            SkillOpen = 25,
            /** scout_golden_badge */
            GoldenBadge = 26,
            /// <summary>
            /// CardExp through NameEffectTicket take 27 to 35 in order, all without key comments.
            /// </summary>
            CardExp = 27,
            Exp = 28,
            Gold = 29,
            Stamina = 30,
            APAndBPMaxUp = 31,
            RankupMaterialCard = 32,
            FrameUnlockTicket = 33,
            IconCategoryUnlockTicket = 34,
            NameEffectTicket = 35,
            /// <summary>
            /// Alias of DevelopmentSpecialTrainingCard, so it is 13, not 36; a cast of 36 has no
            /// name and prints as digits.
            /// </summary>
            TrainingTicket = DevelopmentSpecialTrainingCard,
            /// <summary>
            /// 37 to 40 are new values, so APRecover at 39 differs from RecoverApTicket at 21.
            /// </summary>
            APAleady = 37,
            BPAleady = 38,
            APRecover = 39,
            BPRecover = 40,
            /// <summary>
            /// Alias of RecoverMpTicket, 18; 41 has no member.
            /// </summary>
            TeamPowerRecover = RecoverMpTicket,
            ConsumableItem = 42,
            ConsumableRecoveryItem = 43,
            /// <summary>
            /// SKILL and SKILL_MATERIAL equal Skill, 1, and SkillMaterial, 2.
            /// </summary>
            SKILL = Skill,
            SKILL_MATERIAL = SkillMaterial
        }
    }
}
