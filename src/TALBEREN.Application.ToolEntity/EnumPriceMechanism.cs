/*
 * Holds fixed price-mechanism ids as string constants, so code can compare stored mechanism ids
 * against named values instead of literals.
 */
namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 标价机制ID
    /// </summary>
    public static partial class EnumPriceMechanism
    {
        /// <summary>
        /// These ids are compared as text against stored mechanism ids, so each value must match
        /// the stored id exactly, character for character, whenever an exact comparison is used.
        /// </summary>
        public const string AU750PriceMechanism = "6D49D46C-9FFC-5E80-9BBF-A0131C0EB385";
        public const string AUPriceMechanism = "CDF954E5-D8A8-5DA0-BDD2-747DD45940F4";
        public const string PriceMechanism3D = "B741CC19-D78E-55FA-B9B6-9DF0E89CC198";
        public const string PriceMechanism5D = "931BA973-79C2-5150-8509-2C0ED5809BFF";
        public const string PriceMechanism5G = "BEAA26BC-4CFF-5BC9-A233-44F27C891EAA";
        public const string PriceMechanismBJXQ = "D09F8CCB-9D77-5D09-B919-9C7C8F09F32C";
        public const string PriceMechanismCPSC = "8C971C62-E151-59D7-AC12-05984C56F07B";
        public const string PriceMechanismGF = "2665404B-0A8B-5B59-9F8E-9CC40A504ED0";
        public const string PriceMechanismHJXQ = "7D3B9236-2D45-5CF3-ABF0-923940C7FCE7";
        public const string PriceMechanismIP = "80EF3E71-1C85-512F-9388-0A2B77C6DDAE";
        public const string PriceMechanismJC = "90403D60-7529-587F-B3DB-60F840FECDFF";
        public const string PriceMechanismJT = "36835B1E-5940-5851-B324-ACAE63ABFCAC";
        public const string PriceMechanismJTJJ = "279523A0-3962-5F33-AA75-E22AED074E22";
        public const string PriceMechanismJXY = "29730D89-21C4-510A-ABBE-E0568F7FEAB9";
        public const string PriceMechanismLZ = "563FF5B1-8875-526F-B79A-52D38852E833";
        public const string PriceMechanismPT950 = "CC94E3E0-96F7-5E84-9DD8-7BD3EF17ABAF";
        public const string PriceMechanismPT950B = "BA82D1D5-77AB-5441-A9F3-5B3D924F5BBA";
        public const string PriceMechanismTJDZ = "5920346F-949E-5F2D-B897-E8451BE9B201";
        public const string PriceMechanismTL = "33548AEC-3D87-5399-9555-65FB7B8FBA5B";
        public const string PriceMechanismUnit = "CAF1098D-C1E0-5E83-8AFD-56B2CE7A03C2";
        public const string PriceMechanismYS = "E7B268D1-2A3A-535F-8430-F3A3EA300ADE";
        public const string PriceMechanismZSXQ = "FE177967-6E29-59F0-9A0D-4335D03725CC";
        public const string ZHPriceMechanism = "4A8E97D5-5CE3-5C97-B711-1341A7CCE0B1";

        /// <summary>
        /// 精品黄金
        /// </summary>
        public const string PriceMechanismJPHJ = "33D92EB0-0AEB-A9E4-4C0C-F529F62E407C";
        /// <summary>
        /// Unlike the GUID-shaped ids above, this constant and PriceMechanismPT999 hold their own
        /// names as their values. They match only records whose mechanism id is that literal text.
        /// </summary>
        public const string PriceMechanismLDXL = "PriceMechanismLDXL";
        public const string PriceMechanismPT999 = "PriceMechanismPT999";
    }
}
