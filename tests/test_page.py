# The page's jobs on the running site, posted back as a browser does.
import html, re, urllib.parse, urllib.request

page = ""


def post(**fields):
    global page
    data = urllib.parse.urlencode({**dict(re.findall(r'hidden" name="([^"]*)" id="[^"]*" value="([^"]*)', page)), **fields})
    page = html.unescape(urllib.request.urlopen("http://127.0.0.1:8080/GroupManage.aspx", fields and data.encode()).read().decode())


def click(name):
    post(__EVENTTARGET="GroupTreeView", __EVENTARGUMENT=re.search(r"(sel\|[\d_]+)'\)\"[^>]*>%s<" % name, page)[1])


def save(form, message, **fields):
    post(**{form + "$" + k: v for k, v in fields.items()}, **{form + "$SaveBtn": "저장"})
    assert 'alert("%s");' % message in page


def test_open_page():
    post()
    assert ">조직도</a>" in page and ">본사</a>" in page


def test_click_group():
    click("조직도")
    assert "<td>본사</td><td>\xa0</td><td>\xa0</td><td>-</td><td>조직도</td>" in page
    post()
    assert "<td>-</td>" not in page


def test_add_group():
    click("본사")
    save("AddGroup", "그룹추가가 완료되었습니다.", GroupName="Sales", ComboPolicy="P2")
    assert ">Sales</a>" in page and ">Sales</option>" in page and "<td>-</td><td>본사</td><td>P2</td>" in page
    save("AddGroup", "그룹명을 입력하여 주시기 바랍니다.", GroupName="")
    assert page.count("sel|") == 3


def test_modify_group():
    post()
    save("GroupDetails", "그룹변경이 완료되었습니다.", ComboGroup="2", GroupName="Marketing")
    assert ">Marketing</a>" in page and ">Sales</a>" not in page
    save("GroupDetails", "그룹명 입력하여 주시기 바랍니다.", GroupName="")


def test_add_user():
    click("본사")
    save("AddUser", "사용자 추가가 완료되었습니다.", Upn="kim", FirstName="C", LastName="K", DisplayName="Kim", Phone="010")
    assert "<td>Kim</td><td>C</td><td>K</td><td>kim</td><td>본사</td><td>P1</td><td>010</td>" in page
    save("AddUser", "이미 등록된 UPN입니다.", DisplayName="Park")
    save("AddUser", "표시이름 항목을 입력하여 주시기 바랍니다.", Upn="lee", DisplayName="")
    assert "<td>lee</td>" not in page and "<td>Park</td>" not in page


def test_modify_user():
    save("UserDetails", "사용자 변경이 완료되었습니다.", Upn="kim", DisplayName="Lee")
    assert "<td>Lee</td><td>\xa0</td>" in page
    save("UserDetails", "표시이름 항목을 입력하여 주시기 바랍니다.", DisplayName="")
    save("UserDetails", "등록되지 않은 UPN입니다.", Upn="lee", DisplayName="Lee")
