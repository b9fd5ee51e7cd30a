// The controls in headless Chromium, on the example site, which this suite starts with example/start.sh
// and stops again.
const { test, before, after, beforeEach, afterEach } = require('node:test');
const assert = require('node:assert');
const path = require('node:path');
const { spawn } = require('node:child_process');
const { chromium } = require('playwright-core');

const port = process.env.PORT || '18080';
const url = `http://127.0.0.1:${port}/Default.aspx`;
let site, browser, page, chyby;

before(async () => {
    site = spawn('bash', [path.join(__dirname, '..', '..', 'example', 'start.sh')], {
        env: { ...process.env, PORT: port, FASTCGI_PORT: process.env.FASTCGI_PORT || '19000' },
        stdio: 'ignore',
        detached: true,
    });
    for (let i = 0; ; i++) {
        try {
            if ((await fetch(url)).ok) break;
        } catch (e) { }
        if (i > 300) throw new Error('the example site did not start at ' + url);
        await new Promise(r => setTimeout(r, 500));
    }
    browser = await chromium.launch({
        executablePath: '/usr/bin/chromium',
        args: ['--no-sandbox', '--disable-gpu', '--disable-background-networking', '--disable-component-update',
            '--disable-sync', '--no-first-run'],
    });
});

after(async () => {
    if (browser) await browser.close();
    if (site) process.kill(-site.pid, 'SIGTERM');
});

beforeEach(async () => {
    page = await browser.newPage();
    chyby = [];
    page.on('pageerror', e => chyby.push(e.message));
    await page.goto(url);
});

afterEach(async () => {
    await page.close();
    assert.deepStrictEqual(chyby, []);
});

async function cekejText(selektor, ocekavany) {
    try {
        await page.waitForFunction(([s, t]) => document.querySelector(s).textContent.includes(t), [selektor, ocekavany], { timeout: 15000 });
    } catch (e) {
        assert.fail(`${selektor} shows "${await page.textContent(selektor)}", not "${ocekavany}"`);
    }
}

async function odesli(selektor) {
    const [odpoved] = await Promise.all([page.waitForNavigation(), page.click(selektor)]);
    return odpoved;
}

test('TitledPanel shows its title over its content', async () => {
    const tab = page.locator('table', { hasText: 'Ukázka controlů' }).first();
    assert.match(await tab.locator('tr').nth(0).textContent(), /Ukázka controlů/);
    assert.match(await tab.locator('tr').nth(1).textContent(), /Obsah panelu/);
});

test('ObdobiText steps the month on the client within its limits and posts the period', async () => {
    await cekejText('#__Obdobi1_Nazev', 'březen 2007');
    await page.click('#Obdobi1_ctl01');
    await page.click('#Obdobi1_ctl01');
    await cekejText('#__Obdobi1_Nazev', 'leden 2007');
    assert.strictEqual(await page.isVisible('#Obdobi1_ctl01'), false);
    assert.strictEqual(await page.isVisible('#Obdobi1_ctl02'), true);
    await page.click('#Obdobi1_ctl04');
    await cekejText('#__Obdobi1_Nazev', 'únor 2007');
    assert.strictEqual(await page.isVisible('#Obdobi1_ctl01'), true);
    await odesli('#Odeslat');
    await cekejText('#Vysledek', 'Období: 02-2007, únor 2007, 2 2007');
});

test('ObdobiText crosses year ends, and an empty limit is no limit', async () => {
    await cekejText('#__Obdobi1_Nazev', 'březen 2007');
    await page.$eval('#__Obdobi1_MinObdobi', p => p.value = '');
    for (let i = 0; i < 3; i++) await page.click('#Obdobi1_ctl01');
    await cekejText('#__Obdobi1_Nazev', 'prosinec 2006');
    assert.strictEqual(await page.isVisible('#Obdobi1_ctl01'), true);
    await page.click('#Obdobi1_ctl04');
    await cekejText('#__Obdobi1_Nazev', 'leden 2007');
});

test('VyberRoku posts the year back and blocks the arrow at MaxValue', async () => {
    await cekejText('#__Rok1_Nazev', '2007');
    await odesli('#Rok1_ImageNahoru');
    await cekejText('#Vysledek', 'Rok: 2008');
    assert.strictEqual((await page.textContent('#Vysledek')).trim(), 'Rok: 2008.');
    await cekejText('#__Rok1_Nazev', '2008');
    await odesli('#Rok1_ImageNahoru');
    await cekejText('#__Rok1_Nazev', '2009');
    assert.strictEqual(await page.isVisible('#Rok1_ImageNahoru'), false);
    assert.strictEqual(await page.isVisible('#Rok1_ctl03'), true);
});

test('TDropDownList opens, summarises the choice, closes and posts the keys', async () => {
    await cekejText('#Seznam1_text', '0 [%položek%]');
    await page.click('#Seznam1_imgExpand');
    assert.strictEqual(await page.isVisible('#Seznam1_expandPanel'), true);
    await page.click('#Seznam1 option[value="1"]');
    await cekejText('#Seznam1_text', 'Jablko');
    await page.click('#Seznam1 option[value="2"]', { modifiers: ['Control'] });
    await cekejText('#Seznam1_text', '2 [%položek%]');
    await page.click('#Seznam1_imgCollapse');
    assert.strictEqual(await page.isVisible('#Seznam1_expandPanel'), false);
    assert.strictEqual(await page.isVisible('#Seznam1_imgExpand'), true);
    await odesli('#Odeslat');
    await cekejText('#Vysledek', 'Vybrané klíče: 1,2.');
});

test('ContextMenu opens on a right-click, paints the hovered row and posts its command', async () => {
    assert.strictEqual(await page.isVisible('#Menu1_Menu'), false);
    await page.mouse.click(300, 400, { button: 'right' });
    assert.deepStrictEqual(await page.$eval('#Menu1_Menu', m => [m.offsetLeft, m.offsetTop]), [300, 400]);
    await page.mouse.click(600, 450);
    assert.strictEqual(await page.isVisible('#Menu1_Menu'), false);
    await page.mouse.click(300, 400, { button: 'right' });
    await page.hover('#Menu1_Menu >> text=Otevřít');
    assert.strictEqual(await page.$eval('#Menu1_Menu tr', r => getComputedStyle(r).backgroundColor), 'rgb(173, 216, 230)');
    await odesli('#Menu1_Menu >> text=Otevřít');
    await cekejText('#Vysledek', 'Příkaz menu: open.');
});

test('a posted period or year field of the wrong form fails the request', async () => {
    await page.$eval('#__Obdobi1_Obdobi', p => p.value = '20070');
    assert.strictEqual((await odesli('#Odeslat')).status(), 500);
    await page.goto(url);
    await page.$eval('#__Rok1_Rok', p => p.value = '123');
    assert.strictEqual((await odesli('#Odeslat')).status(), 500);
});
