/*
 * Stores biometric data in a fresh Access database and reads it back: finger templates, versioned
 * bio templates, face templates and finger veins, each through its own service from Get<T>. Each
 * section adds rows for user 4 (and user 5 for fingers), then checks the per-user count
 * dictionaries, the byte or string data after a round trip, and the lookups.
 */
using System.Collections.Generic;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.Access
{
    [Collection("Start")]
    public class BiometricTests
    {
        [Fact]
        public void FingerprintsBioTemplatesFacesAndFingerVeins()
        {
            PluginApplication app = AccessStart.Start();
            ITemplate templates = app.Get<ITemplate>();
            // This list Add is not asserted; user 4 gets fingers 1 and 2 and user 5 gets one
            // finger below, which gives the counts { 4: 2, 5: 1 } under an empty filter.
            templates.Add(new List<Template> { new Template { USERID = 4, FINGERID = 1, TempPlate = new byte[] { 9, 8 }, USETYPE = 2, DivisionFP = 1 }, new Template { USERID = 4, FINGERID = 2 } });
            Assert.Equal(1, templates.Add(new Template { USERID = 5, FINGERID = 0, TEMPLATE3 = new byte[] { 7 } }));
            Assert.Equal(new Dictionary<int, int> { { 4, 2 }, { 5, 1 } }, templates.GetUserId_TemplateCountDic(""));
            Template finger = templates.DataConvert(templates.GetList("USERID=4 and FINGERID=1").Tables[0].Rows[0]);
            Assert.Equal(new byte[] { 9, 8 }, finger.TempPlate);
            // Joining the two small values into one string checks both fields in a single assert.
            Assert.Equal("2 1", finger.USETYPE + " " + finger.DivisionFP);

            IBioTemplate bio = app.Get<IBioTemplate>();
            Assert.Equal(2, bio.Add(new List<BioTemplate> {
                new BioTemplate { UserID = 4, BadgeNumber = "4", BioType = 1, Version = "12", TemplateNO = 0, TemplateData = "AAAA" },
                new BioTemplate { UserID = 4, BadgeNumber = "4", BioType = 1, Version = "12", TemplateNO = 1, TemplateData = "BBBB" } }));
            // This count dictionary is keyed by the badge string and filtered by template type and
            // version "12", so both rows of badge "4" count.
            Assert.Equal(2, bio.GetUserPin_BioTemplateCountDic(BioTemplateType.Fvfp, "12")["4"]);
            BioTemplate second = bio.DataRowToModel(bio.GetList("TemplateNO=1").Tables[0].Rows[0]);
            Assert.Equal("BBBB", second.TemplateData);
            // Exists gets values that match the stored rows plus the second row's ID, and the test
            // expects true.
            Assert.True(bio.Exists("4", 1, "12", 1, 0, second.ID));
            Assert.Equal(2, bio.GetRecordCount("UserID=4"));

            IFaceTemp faces = app.Get<IFaceTemp>();
            faces.Add(new List<FaceTemp> { new FaceTemp { UserId = 4, Pin = "4", FaceId = 0, Template = new byte[] { 1 } }, new FaceTemp { UserId = 4, Pin = "4", FaceId = 1, Template = new byte[] { 2 } } });
            FaceTemp face = faces.DataConvert(faces.GetList("FACEID=1").Tables[0].Rows[0]);
            face.Template = new byte[] { 3, 3 };
            faces.Update(new List<FaceTemp> { face });
            // TemplateId is cast to int for GetModel; the bytes read back must be the new { 3, 3 }
            // and not the original { 2 }.
            Assert.Equal(new byte[] { 3, 3 }, faces.GetModel((int)face.TemplateId).Template);
            Assert.Equal(2, faces.GetUserId_FaceTempCountDic("")[4]);
            // Face ids are grouped per user, so user 4's FaceId 0 and 1 give a list of two.
            Assert.Equal(2, faces.GetPIN_FaceIdDic()[4].Count);

            IFingerVein veins = app.Get<IFingerVein>();
            veins.Add(new List<FingerVein> { new FingerVein { UserID = 4, FingerID = 6, Template = new byte[] { 5 }, UserCode = "4" } });
            Assert.Equal(1, veins.GetUserId_FingerVeinCountDic()[4]);
            Assert.Equal(new byte[] { 5 }, veins.DataConvert(veins.GetList("UserID=4").Tables[0].Rows[0]).Template);
        }
    }
}
