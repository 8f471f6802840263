using System;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The licence check as the home edition's start runs it.
    /// </summary>
    public class RegistrationTests
    {
        [Fact]
        public void NothingStoredLeavesTheProgramUnregistered()
        {
            // A registry key of this test's own that does not exist, so neither the real user's
            // registration nor an earlier run can count.
            Registration.SubKey = "Software\\FormPilotTests\\" + Guid.NewGuid().ToString("N");
            Registration.ProjName = "FormPilotHome";
            Registration.UserName = "AlbeRo";
            Registration.ProductName = "Form Pilot Home";
            Registration.Project = ProjectType.FormPilotHome;

            Registration.CheckRegistration();

            Assert.False(Registration.IsRegistered);
            // The title then carries the trial note.
            Assert.Equal("Form Pilot Home (Unregistered)", GraphicsDemo.AddRegTitleIfNeed("Form Pilot Home"));
        }
    }
}
