/// <summary>
/// Posts the three inquiry forms and reads the mails that the SMTP server stored as files under
/// mail/new, checking recipients, subjects, attachments and the refusal of bad resumes. Each test
/// puts a new GUID into its subject, so its own mail can be told apart from mail left by earlier
/// runs. Mail() returns null when no mail matches and throws when more than one does.
/// </summary>
[Collection("Site")]
public class InquireTests(Site site)
{
    static readonly Upload Pdf = new("cv.pdf", "%PDF-1.4"u8.ToArray());

    // the message that the SMTP server kept under mail/new with that subject, or null
    static string Mail(string subject) => Directory.GetFiles(Path.Combine(Site.Root, "mail/new"))
        .Select(File.ReadAllText).SingleOrDefault(mail => mail.Contains($"\nSubject: {subject}\n"));

    /// <summary>
    /// Fills the sender fields that every form needs; the given fields are appended after them.
    /// </summary>
    static (string, object)[] Sender(params (string, object)[] fields) =>
        [("Name", "Ana"), ("LastName", "Lee"), ("Email", "ana@example.com"), ("Message", "Hello"), ("Phone", "555"), .. fields];

    [Fact]
    public void CareersRequestIsMailedWithTheResumeToEmail1()
    {
        // A random position makes the subject 'Brand-Position' unique, e.g. 'Zest-' plus the GUID.
        var position = Guid.NewGuid().ToString();
        var resume = new Upload(position + ".docx", [1, 2, 3]);
        Assert.Equal("""{"success":true}""", site.Post("Inquire/SendCareers", Sender(("Brand", "Zest"), ("Position", position), ("Resume", resume))));
        var mail = Mail("Zest-" + position);
        Assert.Contains("To: careers@fenlebex.example", mail);
        Assert.Contains("Sent from: ana@example.com", mail);
        Assert.Contains($"filename={position}.docx", mail);
        // The resume is only attached; no copy is saved under src/Media.
        Assert.False(File.Exists(Path.Combine(Site.Root, "src/Media", resume.FileName)));
    }

    [Fact]
    public void CareersRequestNeedsADocxOrPdfOfAtMost25MB()
    {
        var position = Guid.NewGuid().ToString();
        Assert.Contains("Wrong file format!", site.Post("Inquire/SendCareers", Sender(("Position", position), ("Resume", new Upload("cv.txt", [1])))));
        // 26214401 bytes is one byte over 25 MB (25 × 1024 × 1024 = 26214400), the smallest size
        // that must be refused.
        Assert.Contains("Exceeded maximal file size!", site.Post("Inquire/SendCareers", Sender(("Position", position), ("Resume", new Upload("cv.pdf", new byte[26214401])))));
        // No Brand was posted, so the subject would be '-' plus the position; no such mail may
        // exist.
        Assert.Null(Mail("-" + position));
    }

    [Fact]
    public void FranchiseRequestIsMailedWithBothFilesToEmail2()
    {
        var brand = Guid.NewGuid().ToString();
        // For franchise requests the brand alone is the subject.
        Assert.Equal("""{"success":true}""", site.Post("Inquire/SendFranchise", Sender(("Brand", brand), ("Application", Pdf), ("Letter", new Upload("letter.docx", [1])))));
        var mail = Mail(brand);
        Assert.Contains("To: franchise@fenlebex.example", mail);
        // cv.pdf is the file name of the posted Application.
        Assert.Contains("filename=cv.pdf", mail);
        Assert.Contains("filename=letter.docx", mail);
    }

    [Fact]
    public void CustomerCareRequestIsMailedToEmail3UnderItsSubjectOrElseItsComplaints()
    {
        var subject = Guid.NewGuid().ToString();
        // The subject becomes 'Subject - HelpTopic'.
        Assert.Equal("""{"success":true}""", site.Post("Inquire/SendCustomerCare", Sender(("HelpTopic", "Food"), ("Subject", subject))));
        Assert.Contains("To: care@fenlebex.example", Mail(subject + " - Food"));
        // With no Subject, the Complaints text is expected as the mail's subject.
        site.Post("Inquire/SendCustomerCare", Sender(("HelpTopic", "Food"), ("Complaints", "Late " + subject)));
        Assert.NotNull(Mail("Late " + subject));
    }
}
