# Each job of the page, run against the started site as a browser runs it: every postback sends back
# the last page's hidden fields and the fields that change.
import html, re, urllib.parse, urllib.request

page = ""


def post(fields=None):
    global page
    data = None
    if fields is not None:
        data = {k: html.unescape(v) for k, v in re.findall(r'type="hidden" name="([^"]*)" id="[^"]*" value="([^"]*)"', page)}
        data = urllib.parse.urlencode({**data, **fields}).encode()
    page = urllib.request.urlopen("http://127.0.0.1:8080/GroupManage.aspx", data, timeout=120).read().decode()


def node(name):
    found = re.search(r'sel\|([\d_]+)&#39;\)"[^>]*>%s<' % name, page)
    return found and found.group(1)


def click(name):
    post({"__EVENTTARGET": "GroupTreeView", "__EVENTARGUMENT": "sel|" + node(name)})


def row(name):
    return re.findall(r"<td>([^<]*)</td>", re.search(r"<tr>(?:(?!</tr>).)*<td>%s</td>.*?</tr>" % name, page, re.S).group(0))


def alerted(message):
    return 'alert("%s");' % message in page


def save(form, **fields):
    post({**{form + "$" + k: v for k, v in fields.items()}, form + "$SaveBtn": "저장"})


def user(upn="kim@corp", name="김철수", phone="010-1111-2222"):
    return dict(Upn=upn, Password="pw", FirstName="철수", LastName="김", DisplayName=name, Phone=phone, ComboPolicy="P1", ComboParentGroup="1")


def test_open_page_shows_tree():
    post()
    assert node("조직도") == "0" and node("본사") == "0_0"


def test_click_group_lists_child_groups():
    post()
    click("조직도")
    assert row("본사")[4:6] == ["-", "조직도"]


def test_add_group():
    post()
    click("본사")
    save("AddGroup", GroupName="영업부", ComboPolicy="P2", ComboParentGroup="1")
    assert alerted("그룹추가가 완료되었습니다.") and node("영업부") == "0_0_0" and ">영업부</option>" in page
    assert row("영업부")[4:7] == ["-", "본사", "P2"]
    save("AddGroup", GroupName="", ComboPolicy="P1", ComboParentGroup="1")
    assert alerted("그룹명을 입력하여 주시기 바랍니다.") and page.count("sel|") == 3


def test_modify_group():
    post()
    save("GroupDetails", ComboGroup="2", GroupName="마케팅부", ComboPolicy="P1", ComboParentGroup="1")
    assert alerted("그룹변경이 완료되었습니다.") and node("마케팅부") and not node("영업부")
    save("GroupDetails", ComboGroup="2", GroupName="", ComboPolicy="P1", ComboParentGroup="1")
    assert alerted("그룹명 입력하여 주시기 바랍니다.")


def test_add_user():
    post()
    click("본사")
    save("AddUser", **user())
    assert alerted("사용자 추가가 완료되었습니다.")
    assert row("kim@corp")[1:] == ["김철수", "철수", "김", "kim@corp", "본사", "P1", "010-1111-2222"]
    save("AddUser", **user(upn="lee@corp", name=""))
    assert alerted("표시이름 항목을 입력하여 주시기 바랍니다.") and "<td>lee@corp</td>" not in page
    save("AddUser", **user(name="박영희"))
    assert alerted("이미 등록된 UPN입니다.") and row("kim@corp")[1] == "김철수"


def test_modify_user():
    post()
    click("본사")
    save("UserDetails", **user(name="김영희", phone="010-3333-4444"))
    assert alerted("사용자 변경이 완료되었습니다.") and row("kim@corp")[1:8:6] == ["김영희", "010-3333-4444"]
    save("UserDetails", **user(name=""))
    assert alerted("표시이름 항목을 입력하여 주시기 바랍니다.")
    save("UserDetails", **user(upn="nobody@corp"))
    assert alerted("등록되지 않은 UPN입니다.")


passed = failed = 0
for name, test in list(globals().items()):
    if name.startswith("test_"):
        try:
            test()
            passed += 1
        except Exception as e:
            failed += 1
            print("FAIL", name, repr(e))
print("%d passed, %d failed" % (passed, failed))
exit(1 if failed else 0)
